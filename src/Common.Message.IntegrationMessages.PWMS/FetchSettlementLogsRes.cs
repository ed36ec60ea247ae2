/*
 * Reply holding the registration and transaction logs, each as one string.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class FetchSettlementLogsRes: PWMSIntegrationResponseBase
    {
        public string RegisterationLogs { get; set; }
        public string TransactionLogs { get; set; }
    }
}
