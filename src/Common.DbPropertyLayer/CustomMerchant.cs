/*
 * A merchant summary holding a reference id, merchant id, name, bank, acquirer, parent and
 * aggregator links, and flags for active terminals and deletion.
 */
namespace Common.DbPropertyLayer
{
    public class CustomMerchant
    {
        public virtual int MerchantRefId { get; set; }
        /// <summary>
        /// MerchantId is a decimal while MerchantRefId is an int, and the two are separate keys.
        /// </summary>
        public virtual decimal MerchantId { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual bool IsTerminalsActive { get; set; }
        public virtual long? BankId { get; set; }
        public virtual string AcquirerId { get; set; }
        public virtual bool IsDeleted { get; set; }
        public virtual int? MerchantParentId { get; set; }
        public virtual int? AggregatorId { get; set; }
    }
}
