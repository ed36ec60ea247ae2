/*
 * Heads an approval batch with its status, action type, the user who started it and an approvals
 * count, and lists the bulk actions attached to it.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    using System.Collections.Generic;
    
    public class BulkApprovalMaster
    {
        public long Id { get; set; }
        public Nullable<int> Status { get; set; }
        public Nullable<System.DateTime> CreateDate { get; set; }
        public Nullable<System.DateTime> UpdateDate { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// Stored rather than worked out from BulkActions, so the two can disagree.
        /// </summary>
        public int ApprovalsCount { get; set; }
        public Nullable<int> ActionTypeId { get; set; }
    
        public virtual ICollection<BulkAction> BulkActions { get; set; }

        public BulkApprovalMaster()
        {
            this.BulkActions = new HashSet<BulkAction>();
        }
    }
}
