namespace Common.Message.IntegrationMessages.ADCBTouchPoints
{
    /// <summary>The merchant and sub-merchant an ADCB touch points request is made for.</summary>
    public class SharedReq
    {
        public string merchantId { get; set; }
        public string merchantName { get; set; }
        public string subMerchantId { get; set; }
        public string subMerchantName { get; set; }
    }
}
