/*
 * Serves the exchange-rate contract with five methods. Each forwards its request to the inherited
 * ExecuteOperation, pairs it with the matching operation class from
 * SOLRANEX.ExchangeRateManagement, and returns the result as is.
 */
using Common.Message.ExchangeRatesMessages;
using SOLRANEX.ExchangeRateManagement;
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class ExchangeRateService : SOLRANEXTransformServiceBase, IExchangeRate
    {
        /// <summary>
        /// Deletion has no guard in this class, so any rule on removing a rate has to live in the
        /// DeleteExchangeRate operation.
        /// </summary>
        public DeleteExchangeRateRes Delete(DeleteExchangeRateReq request)
        {
            return ExecuteOperation<DeleteExchangeRate, DeleteExchangeRateReq, DeleteExchangeRateRes>(request);
        }

        public FetchAllExchangeRateRes FetchAll(FetchAllExchangeRateReq request)
        {
            return ExecuteOperation<FetchAllExchangeRate, FetchAllExchangeRateReq, FetchAllExchangeRateRes>(request);
        }

        public FetchExchangeRateRes Fetch(FetchExchangeRateReq request)
        {
            return ExecuteOperation<FetchExchangeRate, FetchExchangeRateReq, FetchExchangeRateRes>(request);
        }

        public SaveExchangeRateRes Save(SaveExchangeRateReq request)
        {
            return ExecuteOperation<SaveExchangeRate, SaveExchangeRateReq, SaveExchangeRateRes>(request);
        }

        public SearchExchangeRateRes Search(SearchExchangeRateReq request)
        {
            return ExecuteOperation<SearchExchangeRate, SearchExchangeRateReq, SearchExchangeRateRes>(request);
        }
    }
}
