/*
 * One line of a batch: a nullable batch ID, transaction ID and status ID, plus a message string.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class ApprovalBatchDetail
    {
        public virtual int Id { get; set; }
        public virtual Nullable<int> BatchId { get; set; }
        public virtual Nullable<long> TxnId { get; set; }
        public virtual Nullable<int> StatusId { get; set; }
        public virtual string Message { get; set; }
    }
}
