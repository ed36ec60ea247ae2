/*
 * Binds the merchant dashboard operation to its concrete request and response types.
 */
using Common.Message.DasboardMessages;
using Framework.Core;

namespace DashboardModule
{
    public class FetchMerchantDashboard : FetchMerchantDashboard<FetchMerchantDashboardReq,
        FetchMerchantDashboardRes>
    { }
}
