/*
 * Holds one currency's buy and sell rates as decimals, keyed by a long Id and named by
 * CurrencyName and CurrencyCode.
 */
namespace Common.DbPropertyLayer
{
    public class ExchangeRate
    {
        public virtual long Id { get; set; }
        public virtual string CurrencyName { get; set; }
        public virtual string CurrencyCode { get; set; }
        public virtual decimal Buy { get; set; }
        public virtual decimal Sell { get; set; }
    }
}
