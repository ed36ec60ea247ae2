/*
 * One row of a bulk refund, pointing to its master through BulkRefundMasterId. It carries a
 * reference, the amount as a string, a reason, status, message and dates.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BulkRefundDetails
    {
        /// <summary>
        /// TotalCount sits on each row beside RowNum, so every item in a paged result can carry the
        /// overall count.
        /// </summary>
        public virtual long TotalCount { get; set; }
        public virtual long Id { get; set; }
        public virtual long BulkRefundMasterId { get; set; }
        public virtual string SystemReference { get; set; }
        public virtual string TransactionAmount { get; set; }
        public virtual string RefundReason { get; set; }
        public virtual int Status { get; set; }
        public virtual string Message { get; set; }
        public virtual Nullable<DateTime> CreateDate { get; set; }
        public virtual Nullable<DateTime> UpdateDate { get; set; }
        public virtual int RowNum { get; set; }
        public virtual string ExternalTxnId { get; set; }
    }
}
