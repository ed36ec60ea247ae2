/*
 * Adds only a TotalCount field to SystemEventLog.
 */
namespace Common.DbPropertyLayer
{
    public class SearchSystemLog : SystemEventLog
    {
        public virtual int TotalCount { get; set; }
    }
}
