using System.Linq;
using Common.Constants;
using Framework.Manager;

namespace SOLRANEX.Utilities
{
    public static class CurrencyHelper
    {
        /// <summary>The name of a currency (its ISO 4217 number) in the language: Arabic or English; the number where it is unknown.</summary>
        public static string GetCurrency(string currencyCode, CUBELang language)
        {
            short id;
            // Non-numeric codes and codes missing from the cached list come back unchanged.
            var currency = short.TryParse(currencyCode, out id) ? CacheManager.Instance.CurrencyList.FirstOrDefault(c => c.Id == id) : null;
            if (currency == null)
                return currencyCode;
            // Any of the four Arabic values picks Arabic. A blank Arabic description falls back to
            // the English one.
            bool arabic = language == CUBELang.Arabic || language == CUBELang.AR || language == CUBELang.ar || language == CUBELang.ARABIC;
            return arabic && !string.IsNullOrWhiteSpace(currency.DescriptionAr) ? currency.DescriptionAr : currency.Describtion;
        }
    }
}
