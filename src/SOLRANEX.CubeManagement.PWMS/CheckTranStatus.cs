/*
 * Checks whether a payment transaction has been paid by forwarding its TxnId, together with the
 * merchant and terminal this operation resolved, to the PayLink status service. It then copies the
 * success flag, message and paid flag back into the PWMS response as strings.
 */
using Framework.Core;
using System;
using Common.Message.CubeMessages.PWMS;

namespace SOLRANEX.CubeManagement.PWMS
{
    public class CheckTxnStatus : CheckTxnStatus<CheckTxnStatusReq, CheckTxnStatusRes> { }

    public class CheckTxnStatus<T, R> : PWMSOperationBase<T, R>
        where T : CheckTxnStatusReq, new()
        where R : CheckTxnStatusRes, new()
    {
        protected override void CallPWMSHost(T requestParameter, R responseParameter)
        {
            CheckTxnStatusService checkTxnStatusService = new CheckTxnStatusService()
            {
                AllowAnonymous = true
            };
            // The local timestamp carries six fractional-second digits, and MerchantId and
            // TerminalId are formatted with "0" so they go out as plain integers without grouping
            // or decimals.
            Common.Message.CubeMessages.PayLink.CheckTxnStatusRes response = checkTxnStatusService.ExecuteOperation(new Common.Message.CubeMessages.PayLink.CheckTxnStatusReq()
            {
                DateTimeLocalTrxn = DateTime.Now.ToString("yyyyMMddHHmmssffffff"),
                MerchantId = this.requestMerchant.MerchantId.ToString("0"),
                TerminalId = this.requestTerminal.TerminalId.ToString("0"),
                TxnId = requestParameter.TxnId
            });
            responseParameter.Success = response.Success.ToString();
            responseParameter.Message = response.Message;
            responseParameter.IsPaid = response.IsPaid.ToString();

        }
    }
}
