/*
 * Extends Survey with a TotalCount carried on each search result.
 */
namespace Common.DbPropertyLayer
{
    public class SearchSurvey : Survey
    {
        public virtual int TotalCount { get; set; }
    }
}
