/*
 * Links a survey to a question and places that question at QuestionOrder within the survey.
 */
namespace Common.DbPropertyLayer
{
    public class SurveyQuestion
    {
        public virtual long Id { get; set; }
        public virtual int SurveyId { get; set; }
        public virtual long QuestionId { get; set; }
        public virtual int QuestionOrder { get; set; }
    }
}
