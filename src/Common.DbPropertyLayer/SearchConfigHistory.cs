/*
 * Extends AuditConfigurationChangeAction with TotalCount, a Label and a UserName.
 */
namespace Common.DbPropertyLayer
{
    public class SearchConfigHistory: AuditConfigurationChangeAction
    {
        public virtual int TotalCount { get; set; }
        public virtual string Label { get; set; }
        public virtual string UserName { get; set; }
        
    }
}
