/*
 * Declares the transaction-route WCF contract with delete, fetch-all, fetch, save and search
 * operations. Each exchanges its own TransactionRouteMessages request and response.
 */
using System.ServiceModel;
using Common.Message.TransactionRouteMessages;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface ITransactionRoute
    {
        /// <summary>
        /// Method names are the default operation names, so renaming Delete or any other method
        /// changes the contract.
        /// </summary>
        [OperationContract]
        DeleteTransactionRouteRes Delete(DeleteTransactionRouteReq request);

        [OperationContract]
        FetchAllTransactionRouteRes FetchAll(FetchAllTransactionRouteReq request);

        [OperationContract]
        FetchTransactionRouteRes Fetch(FetchTransactionRouteReq request);

        [OperationContract]
        SaveTransactionRouteRes Save(SaveTransactionRouteReq request);

        [OperationContract]
        SearchTransactionRouteRes Search(SearchTransactionRouteReq request);
    }
}
