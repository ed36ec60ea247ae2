/*
 * Holds one answer option, in English and Arabic, tied to a question through QuestionsForSurveyId.
 */
namespace Common.DbPropertyLayer
{
    public class QuestionsAnswerForSurvey
    {
        public virtual long Id { get; set; }
        public virtual long QuestionsForSurveyId { get; set; }
        public virtual string QuestionAnswer { get; set; }
        public virtual string QuestionAnswerAR { get; set; }
    }
}
