/*
 * Status response whose lowercase, untagged properties match by exact name. Amount and currency
 * arrive as strings, along with the payer, messages, status and reason.
 */
using Common.Message.IntegrationMessages;

namespace Common.Message.IntegrationMessages.MOMOPay
{
    public class GetR2PStatusRes : SharedRes
    {
        public string financialTransactionId { get; set; }
        public string externalId { get; set; }
        public string amount { get; set; }
        public string currency { get; set; }
        public Payer payer { get; set; }
        public string payerMessage { get; set; }
        public string payeeNote { get; set; }
        public string status { get; set; }
        public string reason { get; set; }
    }
}
