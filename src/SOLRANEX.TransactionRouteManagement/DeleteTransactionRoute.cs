/*
 * Deletes a transaction route by the request's Id within the TransformOperationBase pipeline; the
 * non-generic class binds the concrete delete request and response messages.
 */
using Common.Message.TransactionRouteMessages;
using Framework.Definitions;
using SOLRANEX.DBHelper;

namespace SOLRANEX.TransactionRouteManagement
{
    public class DeleteTransactionRoute : DeleteransactionRoute<DeleteTransactionRouteReq, DeleteTransactionRouteRes>
    {
        
    }

    /// <summary>
    /// Generic form accepts any request and response types derived from the delete messages.
    /// </summary>
    public class DeleteransactionRoute<T, R> : Framework.Core.TransformOperationBase<T, R>
        where T : DeleteTransactionRouteReq, new()
        where R : DeleteTransactionRouteRes, new()
    {
        /// <summary>
        /// Processes the request and deletes the transaction route
        /// </summary>

        protected override void Execute(T requestParameter, R responseParameter)
        {
            bool result = TransactionRouteDBHelper.DeleteTransactionRoute(requestParameter.Id);
            responseParameter.Success = SuccessEnum.Successful;
        }
    }


}
