using System.Linq;
using Framework.Manager;

namespace Framework.Core
{
    public static class CurrencyManagement
    {
        /// <summary>Decimal places of a currency (ISO 4217 numeric code); 2 for a currency the cache does not hold.</summary>
        public static int GetDecimalFraction(int currencyCode)
        {
            var currency = CacheManager.Instance.CurrencyList.FirstOrDefault(c => c.Id == currencyCode);
            return currency != null ? currency.DecimalPlace : 2;
        }

        /// <summary>Decimal places of a currency; 2 where none is given.</summary>
        public static int GetDecimalFraction(int? currencyCode)
        {
            return currencyCode.HasValue ? GetDecimalFraction(currencyCode.Value) : 2;
        }
    }
}
