/*
 * Returns every exchange rate: Execute copies the full list from
 * ExchangeRateDBHelper.GetAllExchangeRates into the response and marks it successful, with no
 * request validation or filtering.
 */
#region Namespace Import
using Common.Message.ExchangeRatesMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
#endregion

namespace SOLRANEX.ExchangeRateManagement
{
    /// <summary>
    /// Closed form over the concrete fetch-all request and response types.
    /// </summary>
    public class FetchAllExchangeRate : FetchAllExchangeRate<FetchAllExchangeRateReq, FetchAllExchangeRateRes>
    {
    }

    public class FetchAllExchangeRate<T, R> : TransformOperationBase<T, R>
        where T : FetchAllExchangeRateReq, new()
        where R : FetchAllExchangeRateRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.ExchangeRates = ExchangeRateDBHelper.GetAllExchangeRates();
            responseParameter.Success = SuccessEnum.success;
        }
    }
}
