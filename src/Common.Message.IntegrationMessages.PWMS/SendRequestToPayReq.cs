/*
 * Request-to-pay message sent to a recipient, carrying an ISO QR string and a mobile transaction
 * id; ReceiverType is optional.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class SendRequestToPayReq : PWMSIntegrationRequestBase
    {
        public string To { get; set; }
        public string ISOQR { get; set; }
        public long MobileTransactionId { get; set; }
        public string MerchantId { get; set; }
        public int? ReceiverType { get; set; }
    }
}
