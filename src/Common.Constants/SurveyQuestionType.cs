namespace Common.Constants
{
    /// <summary>How a survey question is answered (QuestionType).</summary>
    public enum SurveyQuestionType
    {
        QuestionText = 1,
        QuestionList = 2,
        QuestionCheckBox = 3
    }
}
