/*
 * Holds one row of transaction data with no logic: two IDs, three amounts kept as whole long
 * values, and merchant ID, name and terminal ID. Every property is virtual.
 */
namespace Common.DbPropertyLayer
{
    public class AMSTransactionNonSettledSearch 
    {
        public virtual long TxnId { get; set; }
        public virtual long AMSTransactionId { get; set; }
        public virtual long NetAmount { get; set; }
        public virtual long ConsumerAmount { get; set; }
        public virtual long MDRCalcValue { get; set; }
        public virtual long MerchantID { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual long TerminalID { get; set; }
    }
}
