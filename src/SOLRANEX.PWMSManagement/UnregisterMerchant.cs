/*
 * Answers the wallet host's request to unregister a merchant. It authenticates the call and
 * resolves the merchant and its optional terminal through PWMSHostRequest, then loads the
 * merchant's wallet account. The account is marked deleted and saved, so the record itself is
 * kept. A merchant with no account, or whose account is already deleted, gets MerchantNotWallet,
 * so a repeated call fails instead of succeeding twice. The response and communication log are
 * written whatever the outcome.
 */
using System;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.PWMSMessages;
using Framework.Core;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;

namespace SOLRANEX.PWMSManagement
{
    public class UnregisterMerchant : UnregisterMerchant<UnregisterWalletMerchantReq, UnregisterWalletMerchantRes>
    {
    }

    /// <summary>
    /// The PWMS wallet host unregistered a merchant (from the merchant's terminal): the merchant's wallet account is
    /// closed here too.
    /// </summary>
    public class UnregisterMerchant<T, R> : CubeOperationBase<T, R>
        where T : UnregisterWalletMerchantReq, new()
        where R : UnregisterWalletMerchantRes, new()
    {
        /// <summary>
        /// Filled by Execute; null when a check throws first.
        /// </summary>
        private Merchant requestMerchant = null;
        private Terminal requestTerminal = null;

        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            return new CommunicationLog
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant?.MerchantRefId,
                TerminalNodeId = requestTerminal?.NodeId
            };
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            FillInternalRequest(requestParameter);
            try
            {
                requestMerchant = PWMSHostRequest.CheckMerchant(requestParameter.MerchantId, requestParameter.DateTimeLocalTrxn,
                    requestParameter.SecureHash, CubePwmsSecretKey);
                // Checked only when a terminal id is given; a terminal of another merchant stops
                // the call before the account changes.
                requestTerminal = PWMSHostRequest.CheckTerminal(requestParameter.TerminalId, requestMerchant);

                // No account id gives null, which is reported the same way as an already deleted
                // account.
                WalletAccount walletAccount = requestMerchant.WalletAccountId.HasValue
                    ? WalletAccountDBHelper.GetWalletAccountById(requestMerchant.WalletAccountId.Value)
                    : null;
                if (walletAccount == null || walletAccount.IsDeleted)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.MerchantNotWallet);
                }
                // Only the deleted flag changes; the merchant record is not touched.
                walletAccount.IsDeleted = true;
                WalletAccountDBHelper.SaveWalletAccount(walletAccount);

                responseParameter.MWActionCode = ((byte)MWActionCodes.Success).ToString();
                responseParameter.MWMessage = MWActionCodes.Success.ToString();
            }
            catch (Exception ex)
            {
                // Any failure, business or system, answers Fail with the exception's message or
                // the general one.
                ListExceptionDetails.Add(new ExceptionDetails(ex));
                responseParameter.MWActionCode = ((byte)MWActionCodes.Fail).ToString();
                responseParameter.MWMessage = ex is SOLRANEXException ? ex.Message : GetErrorMessage(ErrorMessagesEnum.GeneralSysErrorMessage);
            }
            // Runs after the try, so the failure response is logged as well.
            InternalResponse = JsonConvert.SerializeObject(responseParameter);
            long communicationLogId;
            SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out communicationLogId);
        }
    }
}
