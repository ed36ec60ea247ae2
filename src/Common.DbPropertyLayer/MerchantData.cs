/*
 * Tracks a merchant record's lifecycle: the maker, approval and deletion user IDs and dates, the
 * parent and aggregator merchant IDs, an email, the update date and a lock flag.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class MerchantData
    {
        public virtual long Id { get; set; }
        public virtual long BankId { get; set; }
        public virtual Nullable<int> MerchantRefId { get; set; }
        /// <summary>
        /// MerchantID is a nullable decimal, unlike the nullable int MerchantRefId above it. Either
        /// can be unset.
        /// </summary>
        public virtual Nullable<decimal> MerchantID { get; set; }
        public virtual Nullable<int> MakerUserId { get; set; }
        public virtual Nullable<DateTime> MakerDate { get; set; }
        public virtual Nullable<int> ApprovalUserId { get; set; }
        public virtual Nullable<DateTime> ApprovalDate { get; set; }
        public virtual string MerchantEmail { get; set; }
        public virtual Nullable<DateTime> UpdatedDate { get; set; }
        public virtual Nullable<decimal> ParentMerchantId { get; set; }
        public virtual Nullable<decimal> AggregatorMerchantId { get; set; }
        public virtual Nullable<int> DeletionUserId { get; set; }
        public virtual Nullable<DateTime> DeletionDate { get; set; }
        /// <summary>
        /// IsLocked is not nullable, so it reads false until set.
        /// </summary>
        public virtual bool IsLocked { get; set; }
    }
}
