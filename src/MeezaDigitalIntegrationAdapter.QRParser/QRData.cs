namespace MeezaDigitalIntegrationAdapter.QRParser
{
    /// <summary>The fields of a merchant-presented EMV QR code.</summary>
    public class QRData
    {
        /// <param name="isStatic">True for a code that stays on the merchant (point of initiation 11), false for one per payment (12).</param>
        public QRData(bool isStatic)
        {
            PayloadFormatIndicator = "01";
            PointOfInitiationMethod = isStatic ? "11" : "12";
        }

        public string PayloadFormatIndicator { get; set; }
        public string PointOfInitiationMethod { get; set; }
        public MVisaAccountInformation MVisaAccountInformation { get; set; }
        public MerchantAccountInformation MerchantAccountTahweelInfo { get; set; }
        public string MerchantCategoryCode { get; set; }
        public string TransactionCurrency { get; set; }
        public string TransactionAmount { get; set; }
        public string CountryCode { get; set; }
        public string MerchantName { get; set; }
        public string MerchantCity { get; set; }
        public AdditionalDataFieldTemplate AdditionalDataFieldTemplate { get; set; }
    }
}
