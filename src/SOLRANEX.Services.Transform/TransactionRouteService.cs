/*
 * Exposes the transaction-route calls: delete, fetch all, fetch one, save and search. Each method
 * gives ExecuteOperation the operation class and the request and response types to use and returns
 * the result unchanged.
 */
using Common.Message.TransactionRouteMessages;
using SOLRANEX.Services.Interfaces.Transform;
using SOLRANEX.TransactionRouteManagement;

namespace SOLRANEX.Services.Transform
{
    public class TransactionRouteService : SOLRANEXTransformServiceBase, ITransactionRoute
    {
        /// <summary>
        /// Deleting is an operation of its own and is not a save with a flag.
        /// </summary>
        public DeleteTransactionRouteRes Delete(DeleteTransactionRouteReq request)
        {
            return ExecuteOperation<DeleteTransactionRoute, DeleteTransactionRouteReq, DeleteTransactionRouteRes>(request);
        }

        /// <summary>
        /// FetchAll and Fetch run different operation classes with different message types.
        /// </summary>
        public FetchAllTransactionRouteRes FetchAll(FetchAllTransactionRouteReq request)
        {
            return ExecuteOperation<FetchAllTransactionRoute, FetchAllTransactionRouteReq, FetchAllTransactionRouteRes>(request);
        }

        public FetchTransactionRouteRes Fetch(FetchTransactionRouteReq request)
        {
            return ExecuteOperation<FetchTransactionRoute, FetchTransactionRouteReq, FetchTransactionRouteRes>(request);
        }

        public SaveTransactionRouteRes Save(SaveTransactionRouteReq request)
        {
            return ExecuteOperation<SaveTransactionRoute, SaveTransactionRouteReq, SaveTransactionRouteRes>(request);
        }

        public SearchTransactionRouteRes Search(SearchTransactionRouteReq request)
        {
            return ExecuteOperation<SearchTransactionRoute, SearchTransactionRouteReq, SearchTransactionRouteRes>(request);
        }
    }
}
