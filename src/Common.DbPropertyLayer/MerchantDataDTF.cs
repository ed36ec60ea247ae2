namespace Common.DbPropertyLayer
{
    /// <summary>
    /// This class is for the minimum merchant data required by our services.
    /// No need to fetch all of the merchant entity columns from DB.
    /// </summary>
    public class MerchantDataDTF
    {
        public virtual int MerchantRefId { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual long? WalletAccountId { get; set; }
        public virtual string AcquirerId { get; set; }
        /// <summary>
        /// MerchantId is decimal here but a string in BulkDisputeDetails and SearchTerminalGrid, so
        /// values must be converted between them.
        /// </summary>
        public virtual decimal MerchantId { get; set; }
        public virtual int? CategoryCodeId { get; set; }
        public virtual int? SettlementId { get; set; }
        /// <summary>
        /// IsSVAAccount is a non-nullable bool, so an unset value reads as false.
        /// </summary>
        public virtual bool IsSVAAccount { get; set; }
        public virtual long? BankId { get; set; }
        public virtual int? AggregatorId { get; set; }
    }
}
