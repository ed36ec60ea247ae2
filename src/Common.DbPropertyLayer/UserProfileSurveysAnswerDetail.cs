/*
 * Stores one answer within a user's survey response. It holds either a chosen option id, which may
 * be null, or a free AnswerValue, for a given SurveyQuestionId.
 */
namespace Common.DbPropertyLayer
{
    public class UserProfileSurveysAnswerDetail
    {
        public virtual long Id { get; set; }
        public virtual long UserProfileSurveysAnswerId { get; set; }
        public virtual long SurveyQuestionId { get; set; }
        public virtual long? QuestionsAnswerForSurveyId { get; set; }
        public virtual string AnswerValue { get; set; }
    }
}
