/*
 * English and Arabic names of the currency, and an error text for a service code that is rejected.
 */
namespace Common.Constants
{
    public static class PWMSCommunicatorConstants
    {
        public const string Currency = "EGP";
        public const string CurrencyAr = "جنيه";
        public const string InvalidServiceCode = "Invalid service code.";
    }
}
