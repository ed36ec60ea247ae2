/*
 * Declares the exchange-rate WCF contract with delete, fetch-all, fetch, save and search
 * operations. Each takes its own request type from ExchangeRatesMessages and returns the matching
 * response.
 */
using System.ServiceModel;
using Common.Message.ExchangeRatesMessages;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface IExchangeRate
    {
        [OperationContract]
        DeleteExchangeRateRes Delete(DeleteExchangeRateReq request);

        [OperationContract]
        FetchAllExchangeRateRes FetchAll(FetchAllExchangeRateReq request);

        [OperationContract]
        FetchExchangeRateRes Fetch(FetchExchangeRateReq request);

        [OperationContract]
        SaveExchangeRateRes Save(SaveExchangeRateReq request);

        [OperationContract]
        SearchExchangeRateRes Search(SearchExchangeRateReq request);
    }
}
