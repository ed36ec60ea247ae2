/*
 * Transfer request body with untagged lowercase properties. The amount is a string, and the payee
 * uses Payer, the same type GetR2PStatusRes uses for its payer.
 */
using Common.Message.IntegrationMessages;

namespace Common.Message.IntegrationMessages.MOMOPay
{
    public class TransferReq : SharedReq
    {
        public string amount { get; set; }
        public string externalId { get; set; }
        public string currency { get; set; }
        public Payer payee { get; set; }
        public string payerMessage { get; set; }
        public string payeeNote { get; set; }
    }

}
