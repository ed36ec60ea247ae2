namespace Common.Constants
{
    public static class ApplePayConstants
    {
        /// <summary>The initiative of a payment session started from a web page.</summary>
        public const string WebInitiative = "web";

        public enum TrasnactionType
        {
            RegisterMerchantForApplepay = 1,
            StartSessionApplepay = 2
        }
    }
}
