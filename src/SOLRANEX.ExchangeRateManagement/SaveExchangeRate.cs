/*
 * Saves the request's ExRate through ExchangeRateDBHelper.SaveExchangeRate, stores the Id the
 * helper returns in ExRateId and marks success; nothing is validated here, so a null ExRate
 * reaches the helper unchanged.
 */
#region Namespace Import
using Common.Message.ExchangeRatesMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
#endregion

namespace SOLRANEX.ExchangeRateManagement
{
    public class SaveExchangeRate : SaveExchangeRate<SaveExchangeRateReq, SaveExchangeRateRes>
    {
    }

    public class SaveExchangeRate<T, R> : TransformOperationBase<T, R>
        where T : SaveExchangeRateReq, new()
        where R : SaveExchangeRateRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.ExRateId = ExchangeRateDBHelper.SaveExchangeRate(requestParameter.ExRate);
            responseParameter.Success = SuccessEnum.success;
        }
    }
}
