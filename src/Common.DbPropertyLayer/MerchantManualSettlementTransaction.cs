/*
 * Represents one manual settlement transaction entry; its amount, fee, tip and computed MDR value
 * are nullable decimals, and refund fields point back to an original merchant and transaction.
 */
namespace Common.DbPropertyLayer
{
    public class MerchantManualSettlementTransaction
    {
        public virtual long ID { get; set; }

        public virtual decimal? Amount { get; set; }

        public virtual int TxnTypeId { get; set; }

        public virtual int? MerchantRefId { get; set; }

        public virtual decimal TerminalId { get; set; }

        public virtual decimal? FeeAmount { get; set; }

        public virtual decimal? TipAmount { get; set; }

        public virtual decimal? MDRCalculatedValue { get; set; }

        public virtual bool IsRefund { get; set; }

        /// <summary>
        /// Not nullable, so it reads 0 on a new object when no original merchant is set, unlike the
        /// nullable OriginalTxnId below.
        /// </summary>
        public virtual long OriginalMerchantRefId { get; set; }
        public virtual long? OriginalTxnId { get; set; }
    }
}
