/*
 * Checks an OTP for a mobile payment identified by POID, mobile number and a long Id; the response
 * has only the base result fields.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class CheckMobilePayOTPExternalReq : InvoiceIntegrationRequestBase
    {
        public string POID { get; set; }
        public string MobileNumber { get; set; }
        public string OTP { get; set; }
        public long Id { get; set; }

    }

    public class CheckMobilePayOTPExternalRes : InvoiceIntegrationResponseBase
    {
    }
}
