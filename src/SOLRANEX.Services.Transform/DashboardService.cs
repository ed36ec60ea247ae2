/*
 * Serves the dashboard contract: each method forwards its request, unread and unchecked, to the
 * inherited ExecuteOperation and returns that call's result. Operation classes are named without
 * qualification, so each resolves through the imported DashboardModule or
 * SOLRANEX.DashboardManagement namespace. A class of the same name in both would make the
 * reference ambiguous and stop the build. All message types come from
 * Common.Message.DasboardMessages, spelled as it stands.
 */
using DashboardModule;
using SOLRANEX.DashboardManagement;
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class DashboardService : SOLRANEXTransformServiceBase, IDashboard
    {
        /// <summary>
        /// FetchDashboard takes the bank dashboard messages, FetchBankDashboardReq and
        /// FetchBankDashboardRes, while the merchant dashboard has its own method and operation
        /// below.
        /// </summary>
        public Common.Message.DasboardMessages.FetchBankDashboardRes FetchDashboard(Common.Message.DasboardMessages.FetchBankDashboardReq request)
        {
            return ExecuteOperation<FetchDashboard, Common.Message.DasboardMessages.FetchBankDashboardReq, Common.Message.DasboardMessages.FetchBankDashboardRes>(request);
        }

        public Common.Message.DasboardMessages.FetchMerchantDashboardRes FetchMerchantDashboard(Common.Message.DasboardMessages.FetchMerchantDashboardReq request)
        {
            return ExecuteOperation<FetchMerchantDashboard, Common.Message.DasboardMessages.FetchMerchantDashboardReq, Common.Message.DasboardMessages.FetchMerchantDashboardRes>(request);
        }

        /// <summary>
        /// Active and inactive terminals use messages of different shapes: FetchActiveTerminalsRes
        /// here against FetchInactiveTerminalTableRes in the next method.
        /// </summary>
        public Common.Message.DasboardMessages.FetchActiveTerminalsRes FetchActiveTerminal(Common.Message.DasboardMessages.FetchActiveTerminalsReq request)
        {
            return ExecuteOperation<FetchActiveTerminal, Common.Message.DasboardMessages.FetchActiveTerminalsReq, Common.Message.DasboardMessages.FetchActiveTerminalsRes>(request);
        }

        public Common.Message.DasboardMessages.FetchInactiveTerminalTableRes FetchInactiveTerminal(Common.Message.DasboardMessages.FetchInactiveTerminalTableReq request)
        {
            return ExecuteOperation<FetchInactiveTerminal, Common.Message.DasboardMessages.FetchInactiveTerminalTableReq, Common.Message.DasboardMessages.FetchInactiveTerminalTableRes>(request);
        }

        /// <summary>
        /// FetchAccountSummary and FetchActiveMerchant each run an operation of the same name with
        /// their own message pair.
        /// </summary>
        public Common.Message.DasboardMessages.FetchAccountSummaryRes FetchAccountSummary(Common.Message.DasboardMessages.FetchAccountSummaryReq request)
        {
            return ExecuteOperation<FetchAccountSummary, Common.Message.DasboardMessages.FetchAccountSummaryReq, Common.Message.DasboardMessages.FetchAccountSummaryRes>(request);
        }

        public Common.Message.DasboardMessages.FetchActiveMerchantRes FetchActiveMerchant(Common.Message.DasboardMessages.FetchActiveMerchantReq request)
        {
            return ExecuteOperation<FetchActiveMerchant, Common.Message.DasboardMessages.FetchActiveMerchantReq, Common.Message.DasboardMessages.FetchActiveMerchantRes>(request);
        }
    }
}
