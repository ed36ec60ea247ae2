/*
 * Deletes one exchange rate by its Id. ValidateRequest rejects a request with no ExRate, or with
 * an ExRate Id of 0, by throwing a system exception. Execute asks ExchangeRateDBHelper to delete
 * the row and marks the response successful only when the helper returns true.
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
    /// <summary>
    /// Closed form that binds the generic operation to the concrete delete request and response
    /// types.
    /// </summary>
    public class DeleteExchangeRate : DeleteExchangeRate<DeleteExchangeRateReq, DeleteExchangeRateRes>
    {
    }

    public class DeleteExchangeRate<T, R> : TransformOperationBase<T, R>
        where T : DeleteExchangeRateReq, new()
        where R : DeleteExchangeRateRes, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {
            if (requestParameter.ExRate == null || requestParameter.ExRate.Id.Equals(0))
            {
                throw new SOLRANEXSystemException(BusinessExceptionConstants.InvalidRequest);
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            if (ExchangeRateDBHelper.DeleteExchangeRates(requestParameter.ExRate.Id))
            {
                responseParameter.Success = SuccessEnum.success;
            }
            else
            {
                // A false result from the helper becomes a business exception, so a failed delete
                // reaches callers as an exception and not as a response with Success unset.
                throw new SOLRANEXBusinessException(BusinessExceptionConstants.DeleteObjectError);
            }
        }
    }
}
