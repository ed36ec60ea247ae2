/*
 * Loads one transaction route by the Id on the request and returns it in the response, running as
 * an operation of TransformOperationBase.
 */
using Common.Message.TransactionRouteMessages;
using Framework.Definitions;
using SOLRANEX.DBHelper;

namespace SOLRANEX.TransactionRouteManagement
{
    public  class FetchTransactionRoute : FetchTransactionRoute<FetchTransactionRouteReq, FetchTransactionRouteRes>
    {
        
    }

    public  class FetchTransactionRoute<T, R> : Framework.Core.TransformOperationBase<T, R>
        where T : FetchTransactionRouteReq, new()
        where R : FetchTransactionRouteRes, new()
    {
        /// <summary>
        /// Processes the request and provides the transaction route
        /// </summary>

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The helper's result is assigned as is, and Success is set to Successful whatever it
            // returns.
            responseParameter.Route = TransactionRouteDBHelper.GetTransactionRoute(requestParameter.Id);
            responseParameter.Success = SuccessEnum.Successful;
        }
    }
}
