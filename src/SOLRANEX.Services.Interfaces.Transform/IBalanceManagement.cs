/*
 * Declares a WCF contract with one operation, SearchBalanceManagement, using fully qualified
 * BalanceManagement message types.
 */
using System.ServiceModel;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface IBalanceManagement
    {
        [OperationContract]
        Common.Message.BalanceManagement.SearchBalanceManagementRes SearchBalanceManagement(Common.Message.BalanceManagement.SearchBalanceManagementReq request);
    }
}
