/*
 * Entity giving buy and sell rates as decimals for one currency, identified by name and code.
 */
namespace SOLRANEX.EntityDBHelper
{
    public partial class ExchangeRate
    {
        public long Id { get; set; }
        public string CurrencyName { get; set; }
        public string CurrencyCode { get; set; }
        public decimal Buy { get; set; }
        public decimal Sell { get; set; }
    }
}
