/*
 * Exposes the balance-management contract with one search method. Its work is done by the
 * SearchBalanceManagement operation, found through the imported BalanceManagementModule namespace
 * and run by the inherited ExecuteOperation.
 */
using BalanceManagementModule;
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class BalanceManagementService : SOLRANEXTransformServiceBase, IBalanceManagement
    {
        public Common.Message.BalanceManagement.SearchBalanceManagementRes SearchBalanceManagement(Common.Message.BalanceManagement.SearchBalanceManagementReq request)
        {
            return ExecuteOperation<SearchBalanceManagement, Common.Message.BalanceManagement.SearchBalanceManagementReq, Common.Message.BalanceManagement.SearchBalanceManagementRes>(request);
        }
    }
}
