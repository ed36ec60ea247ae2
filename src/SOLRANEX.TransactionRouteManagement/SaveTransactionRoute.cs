/*
 * Saves a transaction route after checking that no other route already pairs the same BIN with the
 * same bank, and raises a business exception when one does.
 */
using Common.Message.TransactionRouteMessages;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using Common.Exceptions;

namespace SOLRANEX.TransactionRouteManagement
{
    public class SaveTransactionRoute : SaveTransactionRoute<SaveTransactionRouteReq, SaveTransactionRouteRes>
    {
        
    }

    public class SaveTransactionRoute<T, R> : Framework.Core.TransformOperationBase<T, R>
        where T : SaveTransactionRouteReq, new()
        where R : SaveTransactionRouteRes, new()
    {
        /// <summary>
        /// Processes the request and saves the transaction route if its BIN is not already used with the bank
        /// </summary>

        protected override void Execute(T requestParameter, R responseParameter)
        {
            var route = requestParameter.Route;

            var res = TransactionRouteDBHelper.GetTransactionRoutes(requestParameter.Route.Bin, requestParameter.Route.BankId, 0);

            // A match with the same Id is the route being edited. So updating route 5 with its own
            // BIN passes, while a new route reusing that BIN and bank throws. Only the first
            // returned row is compared.
            if (res.Count > 0 && res[0].Id != route.Id)
            {
                throw new SOLRANEXBusinessException("This BIN already used before with this bank!");
            }

            responseParameter.Id = TransactionRouteDBHelper.SaveTransactionRoute(route);
            responseParameter.Success = SuccessEnum.Successful;

        }
    }
}
