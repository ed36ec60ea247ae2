namespace Common.DbPropertyLayer
{
    public class CachedMerchant
    {
        /// <summary>
        /// Id of this unlock merchant
        /// </summary>
        public virtual int MerchantRefId { get; set; }

        /// <summary>
        /// MerchantID of this unlock merchant
        /// </summary>
        public virtual decimal MerchantId { get; set; }

        /// <summary>
        /// BankID of this unlock merchant
        /// </summary>
        public virtual long? BankId { get; set; }
      

        /// <summary>
        /// Nullable int, so "no settlement account type" is distinct from 0.
        /// </summary>
        public virtual int? SettlementAccountType { get; set; }

        /// <summary>
        /// Bit indicating if this merchant is deleted or not
        /// </summary>
        public virtual bool? IsDeleted { get; set; }
    }
}
