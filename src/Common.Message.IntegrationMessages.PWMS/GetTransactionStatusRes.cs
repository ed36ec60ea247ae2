/*
 * Transaction status reply: the status as an int code and the external id, date, amount and sender
 * details as strings, with the amount unparsed.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class GetTransactionStatusRes: PWMSIntegrationResponseBase
    {
        public int TxnStatus { get; set; }
        public string ExternalTxnId { get; set; }
        public string TxnDate { get; set; }
        public string Amount { get; set; }
        public string SenderScheme { get; set; }
        public string SenderName { get; set; }
        public string SenderNumber { get; set; }
    }
}
