/*
 * Holds a merchant name, an optional MerchantRefId, Count and Amount with a CurrencyID; Count is a
 * decimal, not an integer.
 */
namespace Common.DbPropertyLayer
{
    public class TransactionsDataGrouped
    {
        public TransactionsDataGrouped()
        {

        }
        public virtual string MerchantName { get; set; }
        public virtual int? MerchantRefId { get; set; }

        public virtual decimal Count { get; set; }

        public virtual decimal Amount { get; set; }
        public int CurrencyID { get; set; }
    }
}
