/*
 * Reply to confirmation: the transaction id and its date as a string.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class ConfirmMerchantTransferRes : PWMSIntegrationResponseBase
    {
        public int TxnId { get; set; }
        public string TxnDate { get; set; }
    }
}
