/*
 * Requests an OTP for a mobile payment identified by POID and mobile number, with the merchant
 * name, an int currency and an amount; the response returns a long Id.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class SendMobilePayOTPExternalReq : InvoiceIntegrationRequestBase
    {
        public string POID { get; set; }
        public string MobileNumber { get; set; }
        public string MerchantName { get; set; }
        public int Currency { get; set; }
        public decimal Amount { get; set; }

    }
    public class SendMobilePayOTPExternalRes : InvoiceIntegrationResponseBase
    {
        public long Id { get;  set; }
    }
}
