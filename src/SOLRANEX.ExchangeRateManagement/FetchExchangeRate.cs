/*
 * Looks up a single exchange rate either by numeric Id or by currency code. ValidateRequest fails
 * only when both are missing. Execute uses the Id whenever it is positive and otherwise falls back
 * to the currency code.
 */
#region Namespace Import
using Common.Constants;
using Common.Exceptions;
using Common.Message.ExchangeRatesMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using System;
#endregion

namespace SOLRANEX.ExchangeRateManagement
{
    public class FetchExchangeRate : FetchExchangeRate<FetchExchangeRateReq, FetchExchangeRateRes>
    {
    }

    public class FetchExchangeRate<T, R> : TransformOperationBase<T, R>
        where T : FetchExchangeRateReq, new()
        where R : FetchExchangeRateRes, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {
            // The request is rejected only when both keys are absent, so an Id of 0 with code
            // "USD" passes and is looked up by code.
            if (requestParameter.Id.Equals(0) && string.IsNullOrEmpty(requestParameter.CurrencyCode))
            {
                throw new SOLRANEXSystemException(BusinessExceptionConstants.InvalidRequest);
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Only a positive Id selects the Id lookup, and a negative Id passes validation and
            // goes to the currency-code branch.
            if (requestParameter.Id > 0)
            {
                responseParameter.ExRate = ExchangeRateDBHelper.GetExchangeRate(requestParameter.Id);
                responseParameter.Success = SuccessEnum.success;
            }
            else
            {
                responseParameter.ExRate = ExchangeRateDBHelper.GetExchangeRateByCurrCode(requestParameter.CurrencyCode);
                responseParameter.Success = SuccessEnum.success;
            }

        }
    }
}
