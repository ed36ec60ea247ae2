/*
 * Adds a TotalCount to the buy and sell rate fields of ExchangeRate.
 */
namespace Common.DbPropertyLayer
{
    public class SearchExchangeRate:ExchangeRate
    {
        public virtual int TotalCount { get; set; }

    }
}
