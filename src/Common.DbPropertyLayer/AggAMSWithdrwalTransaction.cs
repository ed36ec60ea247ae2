/*
 * Carries a withdrawal summary: transaction id, net amount, merchant reference and currency id.
 */
namespace Common.DbPropertyLayer
{
    public class AggAMSWithdrwalTransaction
    {
        public virtual long TxnId { get; set; }
        public virtual decimal NetAmount { get; set; }
        public virtual long MerchantRefID { get; set; }
        public virtual int CurrencyID { get; set; }
    }
}
