/*
 * Reply to a request to pay: the new TxnId and the receiver's account, name and scheme.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class SendRequestToPayRes : PWMSIntegrationResponseBase
    {
        public int TxnId { set; get; }
        public string ReceiverAccountNumber { set; get; }
        public string ReceiverName { set; get; }
        public string ReceiverScheme { set; get; }

    }
}
