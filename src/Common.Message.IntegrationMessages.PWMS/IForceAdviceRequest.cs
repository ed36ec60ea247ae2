/*
 * Force-advice contract: the request references an original transaction and an advice by string
 * ids, with amounts and party details; the reply adds nothing.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class PWMSForceAdviceReq : PWMSIntegrationRequestBase
    {
        public string OriginalTransactionId { get; set; }
        public string AdviceId { get; set; }
        /// <summary>
        /// Amounts are nullable decimals, so null stays distinct from zero.
        /// </summary>
        public decimal? Amount { get; set; }
        public decimal? ConvenienceFee { get; set; }
        public decimal? Tips { get; set; }
        public string TransactionType { get; set; }
        public string ReceiverMerchantId { get; set; }
        public string SenderMerchantId { get; set; }
        public string ReceiverName { get; set; }
        public string QRcode { get; set; }

    }
    public class PWMSForceAdviceRes : PWMSIntegrationResponseBase
    {

    }
}
