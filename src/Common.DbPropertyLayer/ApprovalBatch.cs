/*
 * Describes a batch with maker and checker user IDs, a count, batch number, status, settle flag,
 * reject reason, AMS ID and total net amount. Status and the two dates are nullable, so they can
 * be unset.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class ApprovalBatch
    {
        public virtual int ID { get; set; }
        public virtual Nullable<int> Status { get; set; }
        public virtual Nullable<DateTime> CreateDate { get; set; }
        public virtual Nullable<DateTime> UpdateDate { get; set; }
        public virtual int MakerId { get; set; }
        public virtual int CheckerId { get; set; }
        public virtual int Count { get; set; }
        public virtual string BatchNo { get; set; }
        public virtual bool IsSettle { get; set; }
        public virtual string RejectReason { get; set; }
        /// <summary>
        /// ParentId is a nullable int, so a batch may have no parent, and readers must check
        /// HasValue first.
        /// </summary>
        public virtual int? ParentId { get; set; }
        public virtual long? AMSId { get; set; }
        public virtual decimal? TotalNetAmount { get; set; }
    }
}
