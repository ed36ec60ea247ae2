/*
 * Flat row joining a survey, one of its questions and one answer, with plain and Ar/AR variants of
 * the question and answer text.
 */
namespace Common.DbPropertyLayer
{
    public class SurveyQuestionsResponse
    {
        public virtual int SurveyId { get; set; }
        public virtual string Title { get; set; }
        public virtual long SurveyQuestionId { get; set; }
        public virtual string QuestionTitle { get; set; }
         public virtual string QuestionTitleAr { get; set; }
        public virtual int QuestionType { get; set; }
        /// <summary>
        /// QuestionsAnswerId is nullable, so a question row may come with no answer.
        /// </summary>
        public virtual long? QuestionsAnswerId { get; set; }
        public virtual string QuestionAnswer { get; set; }
         public virtual string QuestionAnswerAR { get; set; }
    }
}
