/*
 * Declares the dashboard WCF contract using fully qualified DasboardMessages types. Each operation
 * returns one dashboard view: the bank or merchant dashboard, active or inactive terminals, the
 * account summary, or active merchants.
 */
using System.ServiceModel;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface IDashboard
    {
        [OperationContract]
        Common.Message.DasboardMessages.FetchBankDashboardRes FetchDashboard(Common.Message.DasboardMessages.FetchBankDashboardReq request);

        /// <summary>
        /// These message types come from DasboardMessages and are separate from the
        /// FetchMerchantDashboard types used by the PrivoraBill IMerchant contract.
        /// </summary>
        [OperationContract]
        Common.Message.DasboardMessages.FetchMerchantDashboardRes FetchMerchantDashboard(Common.Message.DasboardMessages.FetchMerchantDashboardReq request);

        [OperationContract]
        Common.Message.DasboardMessages.FetchActiveTerminalsRes FetchActiveTerminal(Common.Message.DasboardMessages.FetchActiveTerminalsReq request);

        [OperationContract]
        Common.Message.DasboardMessages.FetchInactiveTerminalTableRes FetchInactiveTerminal(Common.Message.DasboardMessages.FetchInactiveTerminalTableReq request);

        [OperationContract]
        Common.Message.DasboardMessages.FetchAccountSummaryRes FetchAccountSummary(Common.Message.DasboardMessages.FetchAccountSummaryReq request);

        [OperationContract]
        Common.Message.DasboardMessages.FetchActiveMerchantRes FetchActiveMerchant(Common.Message.DasboardMessages.FetchActiveMerchantReq request);
    }
}
