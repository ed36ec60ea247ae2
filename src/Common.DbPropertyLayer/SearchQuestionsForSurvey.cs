/*
 * Adds a TotalCount to QuestionForSurvey so each result row carries it.
 */
namespace Common.DbPropertyLayer
{
    public class SearchQuestionsForSurvey : QuestionForSurvey
    {
        public virtual int TotalCount { get; set; }
    }
}
