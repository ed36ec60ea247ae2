/*
 * One line of a bulk approval batch, linked to its master by BulkApprovalMasterId, with a status,
 * an insertion message and timestamps.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BulkApprovalDetails
    {
        public virtual long Id { get; set; }
        public virtual long BulkApprovalMasterId { get; set; }

        public virtual string InsertionMessage { get; set; }

        public virtual int? RecordStatus { get; set; }

        public virtual DateTime? CreateDate { get; set; }

        public virtual DateTime? UpdateDate { get; set; }
        /// <summary>
        /// ApprovalId is a decimal, not a long like the other ids in this record.
        /// </summary>
        public virtual decimal ApprovalId { get; set; }
    }
}
