namespace Common.Constants
{
    /// <summary>Fixed fields of the merchant QR codes (EMV merchant-presented mode).</summary>
    public static class QRConstants
    {
        /// <summary>ISO 4217 numeric code of the Egyptian pound.</summary>
        public const string TransactionCurrency = "818";
        /// <summary>ISO 3166 code of Egypt.</summary>
        public const string CountryCode = "EG";
    }
}
