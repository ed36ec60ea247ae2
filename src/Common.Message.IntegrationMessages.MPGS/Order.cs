/*
 * Holds the amount, currency and sub-merchant of the EMV authorization's order, with amount kept
 * as text.
 */
namespace Common.Message.IntegrationMessages.MPGS
{
    public class Order
    {
        public string amount { get; set; }
        public string currency { get; set; }
        public MPGSOrderSubMerchant subMerchant { get; set; }
    }
}
