/*
 * Answers the wallet host's notice of a payment to a merchant. After authentication through
 * CheckMerchant, it saves one UserNotification holding English and Arabic texts built from the
 * notification templates. It then starts one push per merchant user that has a device token, each
 * in that user's language, and waits for all of them. If any push reports false, the call answers
 * Fail even though the notification is already saved. The response is serialized and the
 * communication log saved whether the call succeeded or not.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.PWMSMessages;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;

namespace SOLRANEX.PWMSManagement
{
    public class PushNotification : PushNotification<PushNotificationReq, PushNotificationRes>
    {
    }

    /// <summary>
    /// The PWMS wallet host tells of a wallet payment to a merchant: the notice is kept in the merchant's notifications
    /// and pushed to the devices of the merchant's users, each in its user's language.
    /// </summary>
    public class PushNotification<T, R> : CubeOperationBase<T, R>
        where T : PushNotificationReq, new()
        where R : PushNotificationRes, new()
    {
        /// <summary>
        /// Filled by Execute; null when authentication throws, so the log builder reads it with ?.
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
            FillInternalRequest(requestParameter);
            try
            {
                requestMerchant = PWMSHostRequest.CheckMerchant(requestParameter.MerchantId, requestParameter.DateTimeLocalTrxn,
                    requestParameter.SecureHash, CubePwmsSecretKey);

                // Both language texts are built here, each with its own formatted amount. The
                // sender shown is FromName, or From when FromName is null.
                var notification = new UserNotification
                {
                    Date = DateTime.Now,
                    Message = string.Format(GetNotificationMessage(NotificationMessagesEnum.WalletPaymentReceived, CUBELang.en),
                        requestParameter.FormatAmount, requestParameter.FromName ?? requestParameter.From),
                    MessageAr = string.Format(GetNotificationMessage(NotificationMessagesEnum.WalletPaymentReceived, CUBELang.ar),
                        requestParameter.FormatAmount_Ar, requestParameter.FromName ?? requestParameter.From),
                    From = requestParameter.From,
                    FromName = requestParameter.FromName,
                    To = requestParameter.To,
                    ToName = requestParameter.ToName,
                    PWMSTransId = requestParameter.PWMSTxnId,
                    ISOQR = requestParameter.ISOQR,
                    MerchantRefId = requestMerchant.MerchantRefId
                };
                // Saved before any push, so its id can travel with every push; a failed push does
                // not remove it.
                long notificationId = UserNotificationDBHelper.SaveNotification(notification);

                // Select is lazy: ToArray runs it once, starting every push before the wait.
                // Without it, WaitAll and Any would each run the pushes again. A merchant with no
                // token holders gives an empty array, and the call succeeds.
                var pushes = UserProfileDBHelper.GetMerchantUserProfiles(requestMerchant.MerchantRefId)
                    .Where(u => !string.IsNullOrWhiteSpace(u.FBToken))
                    .Select(u =>
                    {
                        // A null language or "en" gets English; any other value gets Arabic.
                        bool isEnglish = u.Lang == null || u.Lang == CUBELang.en.ToString();
                        return PushNotificationManager.NotifyAsync(u.FBToken, requestParameter.NotificationType,
                            isEnglish ? notification.Message : notification.MessageAr, notificationId, isEnglish ? CUBELang.en : CUBELang.ar,
                            Convert.ToString(requestParameter.PWMSTxnId), requestParameter.ISOQR, "");
                    })
                    .ToArray();
                // A push task that throws makes WaitAll throw an AggregateException. That is not a
                // SOLRANEXException, so the catch answers with the general error message.
                Task.WaitAll(pushes);
                // Each push answers a bool; one false fails the whole call.
                if (pushes.Any(p => !p.Result))
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.PushNotificationFailed);
                }

                responseParameter.MWActionCode = ((byte)MWActionCodes.Success).ToString();
                responseParameter.MWMessage = MWActionCodes.Success.ToString();
            }
            catch (Exception ex)
            {
                // Unlike the limit check, this operation sets no Success value on failure, only
                // the action code and message.
                ListExceptionDetails.Add(new ExceptionDetails(ex));
                responseParameter.MWActionCode = ((byte)MWActionCodes.Fail).ToString();
                responseParameter.MWMessage = ex is SOLRANEXException ? ex.Message : GetErrorMessage(ErrorMessagesEnum.GeneralSysErrorMessage);
            }
            // Runs after the try, so failures are logged too.
            InternalResponse = JsonConvert.SerializeObject(responseParameter);
            long communicationLogId;
            SaveCommunicationLogsAndExceptionLogs(FillCommunicationLogObj(requestParameter), out communicationLogId);
        }
    }
}
