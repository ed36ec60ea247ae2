/*
 * Extends UserProfile with a creator name, a total count, an audits count and a pipeline-approval
 * lock flag.
 */
namespace Common.DbPropertyLayer
{
    public class SearchUser : UserProfile
    {
        public virtual string CreatedByUserName { get; set; }
        public virtual int TotalCount { get; set; }
        public int AuditsCount { get; set; }
        public virtual bool IsLockForPipelineApproval { get; set; }

    }
}
