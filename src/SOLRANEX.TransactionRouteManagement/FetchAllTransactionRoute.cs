/*
 * Returns every transaction route through the TransformOperationBase pipeline. The validation,
 * pre-execution and post-execution hooks are overridden only to call the base behaviour. Execute
 * copies the full list from the database helper into the response.
 */
using Common.Message.TransactionRouteMessages;
using Framework.Definitions;
using SOLRANEX.DBHelper;

namespace SOLRANEX.TransactionRouteManagement
{
    public class FetchAllTransactionRoute : FetchAllTransactionRoute<FetchAllTransactionRouteReq, FetchAllTransactionRouteRes>
    {
        
    }

    public class FetchAllTransactionRoute<T, R> : Framework.Core.TransformOperationBase<T, R>
        where T : FetchAllTransactionRouteReq, new()
        where R : FetchAllTransactionRouteRes, new()
    {
        /// <summary>
        /// Validates request before process
        /// </summary>

        protected override void ValidateRequest(T requestParameter)
        {
            base.ValidateRequest(requestParameter);
        }

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            base.BeforeExecute(requestParameter, responseParameter);
        }

        /// <summary>
        /// Processes the request and provides all the transaction routes
        /// </summary>

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // No field of the request filters the query, so the whole route list is loaded.
            responseParameter.Routes = TransactionRouteDBHelper.GetAllRoutes();
            responseParameter.Success = SuccessEnum.Successful;
        }

        protected override void AfterExecute(T requestParameter, R responseParameter)
        {
            base.AfterExecute(requestParameter, responseParameter);
        }
    }
}
