/*
 * Stores one merchant's bank, ids, email and audit trail as separate maker, approval, update and
 * deletion stamps. Each stamp is a nullable user id plus a nullable date, so a row can be made but
 * not yet approved or deleted.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MerchantData
    {
        public long Id { get; set; }
        public Nullable<long> BankId { get; set; }
        public Nullable<int> MerchantRefId { get; set; }
        /// <summary>
        /// Decimal, not int, and nullable; it is a separate value from MerchantRefId.
        /// </summary>
        public Nullable<decimal> MerchantID { get; set; }
        public Nullable<int> MakerUserId { get; set; }
        public Nullable<System.DateTime> MakerDate { get; set; }
        public Nullable<int> ApprovalUserId { get; set; }
        public Nullable<System.DateTime> ApprovalDate { get; set; }
        public string MerchantEmail { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        public Nullable<decimal> ParentMerchantId { get; set; }
        public Nullable<decimal> AggregatorMerchantId { get; set; }
        public Nullable<int> DeletionUserId { get; set; }
        public Nullable<System.DateTime> DeletionDate { get; set; }
        /// <summary>
        /// Plain bool, so it reads false until set.
        /// </summary>
        public bool IsLocked { get; set; }
    
        public virtual Bank Bank { get; set; }
        public virtual Merchant Merchant { get; set; }
        /// <summary>
        /// There are three UserProfile references of one type, and their names don't say which of
        /// the maker, approval or deletion ids each follows, so check the mapping before using one.
        /// </summary>
        public virtual UserProfile UserProfile { get; set; }
        public virtual UserProfile UserProfile1 { get; set; }
        public virtual UserProfile UserProfile2 { get; set; }
    }
}
