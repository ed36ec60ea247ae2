/*
 * Deposit contract: the request carries From, To and a decimal Amount; the reply returns an
 * integer TxnId.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class DepositExReq : PWMSIntegrationRequestBase
    {
        public string From { get; set; }
        public string To { get; set; }
        public decimal Amount { get; set; }
    }
    public class DepositExRes : PWMSIntegrationResponseBase
    {
        public int TxnId { get; set; }
    }
}
