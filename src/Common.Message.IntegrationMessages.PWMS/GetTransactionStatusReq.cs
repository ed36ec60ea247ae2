/*
 * Asks PWMS for the status of one transaction, given by its int TxnId.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class GetTransactionStatusReq : PWMSIntegrationRequestBase
    {
        public int TxnId { get; set; }
    }
}
