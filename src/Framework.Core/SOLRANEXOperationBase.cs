using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.ServiceModel;
using Common.Constants;
using Common.Constants.Resources;
using Common.Exceptions;
using Common.Message.BankNotificationManagement;
using Framework.Definitions;
using Framework.Interfaces;
using Framework.Manager;
using Framework.Manager.UPGSMSServiceReference;

namespace Framework.Core
{
    /// <summary>
    /// Root of every operation: checks that the call may run, then runs ValidateRequest, BeforeExecute, Execute and
    /// AfterExecute on a new response; an exception ends the run and is put into the response.
    /// </summary>
    public abstract class SOLRANEXOperationBase<T, R> : IOperationsBase<T, R>
        where T : RequestBase, new()
        where R : ResponseBase, new()
    {
        private static SMSAPIType? activeSmsApi;

        /// <summary>True where the operation runs without a logged-in user.</summary>
        public virtual bool AllowAnonymous { get; set; }

        /// <summary>True where the program runs the operation itself (bulk workers, approved pipeline requests).</summary>
        public bool IsBackgroundTask { get; set; }

        /// <summary>Language of the caller, for the messages the operation returns.</summary>
        public CUBELang RequestLanguage { get; set; }

        /// <summary>True where the operation also runs while the system is in maintenance mode.</summary>
        protected virtual bool IgnoreCheckMaintenanceMode
        {
            get { return false; }
        }

        /// <summary>True where the operation is refused while the bank is in settlement mode.</summary>
        protected virtual bool CheckSystemMode
        {
            get { return false; }
        }

        /// <summary>Channel id and secret key of this middleware at the PWMS wallet host.</summary>
        public int CubePwmsChannelId
        {
            get { return Convert.ToInt32(ConfigurationManager.AppSettings["CubePwmsChannelId"]); }
        }

        public string CubePwmsSecretKey
        {
            get { return ConfigurationManager.AppSettings["CubePwmsSecretKey"]; }
        }

        public virtual R ExecuteOperation(T requestParameter)
        {
            R responseParameter = new R();
            try
            {
                Authorize(requestParameter);
                CheckMode(requestParameter);
                ValidateRequest(requestParameter);
                if (!SubmitForApproval(requestParameter, responseParameter))
                {
                    BeforeExecute(requestParameter, responseParameter);
                    Execute(requestParameter, responseParameter);
                    AfterExecute(requestParameter, responseParameter);
                    SaveAudit(requestParameter, responseParameter);
                }
            }
            catch (Exception ex)
            {
                if (!HandleException(ex, requestParameter, responseParameter))
                    throw;
            }
            return responseParameter;
        }

        /// <summary>Refuses a call that may not run; the portal and app bases check the caller's session.</summary>
        protected virtual void Authorize(T requestParameter)
        {
        }

        /// <summary>Refuses a call while the system is in maintenance mode, or its bank in settlement mode.</summary>
        protected virtual void CheckMode(T requestParameter)
        {
            if (!IgnoreCheckMaintenanceMode && IsModeOn(SysConfigurationManager.GetMaintenanceMode()))
                throw new SOLRANEXBusinessException(GetErrorMessage(ErrorMessagesEnum.MaintenanceMode));

            long? bankId = BankIdOf(requestParameter);
            if (CheckSystemMode && bankId.HasValue && IsModeOn(SysConfigurationManager.GetSettlementMode(bankId.Value)))
                throw new SOLRANEXBusinessException(GetErrorMessage(ErrorMessagesEnum.MaintenanceMode));
        }

        /// <summary>The bank the call works for, where the base knows it.</summary>
        protected virtual long? BankIdOf(T requestParameter)
        {
            return null;
        }

        /// <summary>Holds the request for a checker's approval instead of running it; true where it did.</summary>
        protected virtual bool SubmitForApproval(T requestParameter, R responseParameter)
        {
            return false;
        }

        /// <summary>Records what a request that ran changed.</summary>
        protected virtual void SaveAudit(T requestParameter, R responseParameter)
        {
        }

        protected virtual void ValidateRequest(T requestParameter)
        {
        }

        protected virtual void BeforeExecute(T requestParameter, R responseParameter)
        {
        }

        protected virtual void Execute(T requestParameter, R responseParameter)
        {
        }

        protected virtual void AfterExecute(T requestParameter, R responseParameter)
        {
        }

        /// <summary>
        /// Puts an exception into the response; false where the response has no place for it and the caller gets it.
        /// </summary>
        protected virtual bool HandleException(Exception ex, T requestParameter, R responseParameter)
        {
            return false;
        }

        private static bool IsModeOn(Common.DbPropertyLayer.ConfParameter mode)
        {
            bool isOn;
            return mode != null && bool.TryParse(mode.ParamValue, out isOn) && isOn;
        }

        #region Messages

        public CultureInfo GetCulture(CUBELang language)
        {
            switch (language)
            {
                case CUBELang.Arabic:
                case CUBELang.AR:
                case CUBELang.ar:
                case CUBELang.ARABIC:
                    return new CultureInfo("ar-EG");
                case CUBELang.ESP:
                    return new CultureInfo("es-ES");
                case CUBELang.fa:
                case CUBELang.FA:
                    return new CultureInfo("fa-IR");
                default:
                    return new CultureInfo("en-US");
            }
        }

        public string GetErrorMessage(ErrorMessagesEnum messageKey)
        {
            return GetErrorMessage(messageKey, RequestLanguage);
        }

        public string GetErrorMessage(ErrorMessagesEnum messageKey, CUBELang language)
        {
            return ErrorMessages.ResourceManager.GetString(messageKey.ToString(), GetCulture(language));
        }

        public string GetNotificationMessage(NotificationMessagesEnum messageKey, CUBELang language)
        {
            return NotificationMessages.ResourceManager.GetString(messageKey.ToString(), GetCulture(language));
        }

        #endregion

        #region SMS and e-mail

        /// <summary>
        /// Sends an SMS through the API that the configuration parameter ActiveSMSApi names, and records it in the SMS
        /// log with the masked text. True when the API accepted it.
        /// </summary>
        public static bool SendSms(string mobileNumber, string message, string maskedMessage, long communicationLogId, long? bankId,
            BankNotificationModel bankNotificationModel)
        {
            SMSAPIType api = ActiveSmsApi;
            bool isSent = false;
            try
            {
                if (api == SMSAPIType.UPG || api == SMSAPIType.UPGSMS)
                    isSent = SendUpgSms(mobileNumber, message, bankId);
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex, communicationLogId);
            }
            LogManager.LogSMS(api, mobileNumber, maskedMessage,
                (isSent ? SMSAPIStatus.SUBMITTED : SMSAPIStatus.FAILED_TO_SUBMIT).ToString(), 0, bankId);
            return isSent;
        }

        /// <summary>Forgets the SMS API read from the configuration, after ActiveSMSApi changed.</summary>
        public static void ResetSmsApi()
        {
            activeSmsApi = null;
        }

        private static SMSAPIType ActiveSmsApi
        {
            get
            {
                if (activeSmsApi == null)
                {
                    SMSAPIType api;
                    Enum.TryParse(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.ActiveSMSApi), true, out api);
                    activeSmsApi = api;
                }
                return activeSmsApi.Value;
            }
        }

        /// <summary>The UPG SMS web service, at the client endpoint of contract UPGSMSServiceReference.ISMS in the configuration.</summary>
        private static bool SendUpgSms(string mobileNumber, string message, long? bankId)
        {
            string senderName = SysConfigurationManager.GetConfParamBool(ConfParameterConstants.UpgSetSenderNameByBank, bankId)
                ? SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.UpgSmsSenderName, bankId)
                : SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.UpgSmsSenderName);
            SmsLanguage language = message.Any(c => c >= '\u0600' && c <= '\u06FF') ? SmsLanguage.Arabic : SmsLanguage.English;

            var factory = new ChannelFactory<ISMS>("*");
            try
            {
                bool isSent = factory.CreateChannel().Send(language, message, senderName, mobileNumber);
                factory.Close();
                return isSent;
            }
            catch
            {
                factory.Abort();
                throw;
            }
        }

        /// <summary>
        /// Sends an e-mail through the SMTP server of the configuration (system.net/mailSettings), from the address
        /// of the configuration parameter MailFrom (of the bank, where it has one). True when the server accepted it.
        /// </summary>
        public static bool SendEmail(string to, string subject, string body, bool isHtml, string cc = null, string bcc = null,
            long? bankId = null, string attachmentPath = null, bool isMerchantApp = false, BankNotificationModel bankNotificationModel = null)
        {
            try
            {
                string from = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MailFrom, bankId);
                string displayName = isMerchantApp && bankId.HasValue
                    ? SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MerchantAppName, bankId)
                    : null;
                using (var mail = new MailMessage())
                using (var client = new SmtpClient())
                {
                    mail.From = new MailAddress(from, displayName);
                    mail.To.Add(to);
                    if (!string.IsNullOrWhiteSpace(cc))
                        mail.CC.Add(cc);
                    if (!string.IsNullOrWhiteSpace(bcc))
                        mail.Bcc.Add(bcc);
                    mail.Subject = subject;
                    mail.Body = body;
                    mail.IsBodyHtml = isHtml;
                    if (!string.IsNullOrWhiteSpace(attachmentPath))
                        mail.Attachments.Add(new Attachment(attachmentPath));
                    client.Send(mail);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogManager.LogException(ex);
                return false;
            }
        }

        #endregion
    }
}
