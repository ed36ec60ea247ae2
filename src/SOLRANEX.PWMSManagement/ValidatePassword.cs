/*
 * Answers the wallet host's password check for a merchant. After authentication through
 * CheckMerchant, it gathers the merchant's own user profiles and those of every terminal the
 * merchant has. The password is accepted when any non-deleted one of them validates through the
 * membership provider. The logged request is rebuilt without the password. Success and failure are
 * both serialized and logged.
 */
using System;
using System.Linq;
using System.Web.Security;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.PWMSMessages;
using Framework.Core;
using Framework.Definitions;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;

namespace SOLRANEX.PWMSManagement
{
    public class ValidatePassword : ValidatePassword<ValidatePasswordReq, ValidatePasswordRes>
    {
    }

    /// <summary>
    /// The PWMS wallet host checks a merchant's password: it is valid when it is the password (through the membership
    /// provider) of one of the merchant's users, a portal user of the merchant or a user of one of its terminals.
    /// </summary>
    public class ValidatePassword<T, R> : CubeOperationBase<T, R>
        where T : ValidatePasswordReq, new()
        where R : ValidatePasswordRes, new()
    {
        /// <summary>
        /// Filled by Execute; null when authentication throws.
        /// </summary>
        private Merchant requestMerchant = null;

        public override CommunicationLog FillCommunicationLogObj(T request)
        {
            return new CommunicationLog
            {
                RequestDateTime = request.DateTimeLocalTrxn,
                MerchantRefId = requestMerchant?.MerchantRefId
            };
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // the request as it came, but for its password
            InternalRequest = JsonConvert.SerializeObject(new { requestParameter.MerchantId, requestParameter.DateTimeLocalTrxn, requestParameter.SecureHash });
            try
            {
                requestMerchant = PWMSHostRequest.CheckMerchant(requestParameter.MerchantId, requestParameter.DateTimeLocalTrxn,
                    requestParameter.SecureHash, CubePwmsSecretKey);
                // Checked after authentication, so a wrong hash or unknown merchant is reported
                // before a missing password.
                if (string.IsNullOrEmpty(requestParameter.Password))
                {
                    throw new SOLRANEXSystemException(string.Format(MwServerConstants.RequestFieldsRequiredError, MwServerConstants.Password));
                }

                // SelectMany is lazy: a terminal's users are fetched only when the search reaches
                // that terminal. A match among the merchant's own users means no terminal user
                // list is loaded.
                var users = UserProfileDBHelper.GetMerchantUserProfiles(requestMerchant.MerchantRefId)
                    .Concat(TerminalDBHelper.GetAllTerminalsByMerchantRefId(requestMerchant.MerchantRefId)
                        .SelectMany(t => UserProfileDBHelper.GetTerminalUserProfiles(t.NodeId)));
                // Deleted users are skipped before the membership call, and the search stops at
                // the first match. No users at all gives WrongPassword.
                if (!users.Any(u => !u.IsDeleted && Membership.ValidateUser(u.UserName, requestParameter.Password)))
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.WrongPassword);
                }

                // Success is set explicitly here because the response carries a Success value on
                // failure too.
                responseParameter.Success = SuccessEnum.Success;
                responseParameter.MWActionCode = ((byte)MWActionCodes.Success).ToString();
                responseParameter.MWMessage = MWActionCodes.Success.ToString();
            }
            catch (Exception ex)
            {
                ListExceptionDetails.Add(new ExceptionDetails(ex));
                // A missing password or failed hash check is a system exception and reports
                // SystemError; a wrong password reports BusinessError.
                responseParameter.Success = ex is SOLRANEXBusinessException ? SuccessEnum.BusinessError : SuccessEnum.SystemError;
                responseParameter.MWActionCode = ((byte)MWActionCodes.Fail).ToString();
                responseParameter.MWMessage = ex is SOLRANEXException ? ex.Message : GetErrorMessage(ErrorMessagesEnum.GeneralSysErrorMessage);
            }
            // Runs after the try, so every outcome is logged; the password is not in the response.
            InternalResponse = JsonConvert.SerializeObject(responseParameter);
            long communicationLogId;
            SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out communicationLogId);
        }
    }
}
