/*
 * Logs a user in by name and password, then issues a one-time code. The class fields carry state
 * across four stages, so they must run in this order. ValidateRequest loads userProfile.
 * BeforeExecute checks the password and keeps two login records: a failure counter per user and a
 * per-attempt detail log keyed by IP. It applies lockout, captcha and misuse limits. Execute
 * checks the user type, account status and the bank, merchant and terminal status, and decides
 * whether a code is needed, setting OtpVerificationMethod. AfterExecute generates the code, sends
 * it by SMS and/or email, stores it with an expiry, and returns the profile.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.PrivoraBillMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Web.Security;
using WebMatrix.WebData;
using SOLRANEX.SysPrefrenceManagement;

namespace SOLRANEX.PrivoraBillManagement
{
    
    /// <summary>
    /// Non-generic binding to UserLoginReq and UserLoginRes, usable without type arguments.
    /// </summary>
    public class UserLogin: UserLogin<UserLoginReq, UserLoginRes>
    {
    }
    public class UserLogin<T, R> : PrivoraBillOperationBase<T, R>
        where T : UserLoginReq, new()
        where R : UserLoginRes, new()
    {
        public override bool AllowAnonymous { get { return true; } }
        /// <summary>
        /// Loaded in ValidateRequest by user name and null for an unknown name. BeforeExecute
        /// rejects null, and the later stages read and update this object.
        /// </summary>
        public Common.DbPropertyLayer.UserProfile userProfile { get; set; }
        /// <summary>
        /// Set in Execute to the lowercased configured method, or "sms" when the setting is blank,
        /// but only when a code is required. It stays empty when the setting is "none".
        /// </summary>
        public string OtpVerificationMethod = string.Empty;
        protected override void ValidateRequest(T requestParameter)
        {
            // IsNullOrEmpty is used here, so a whitespace-only name or password passes this check
            // and fails later at the lookup or password step.
            if (string.IsNullOrEmpty(requestParameter.UserName) || string.IsNullOrEmpty(requestParameter.Password))
            {
                throw new SOLRANEXSystemException(Common.Constants.BusinessExceptionConstants.SetUserNameAndPassword);
            }
            userProfile = UserProfileDBHelper.GetUserProfileByUserName(requestParameter.UserName);
                   
        }

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {

            // The id is read before the existence check. On a user's first login attempt a counter
            // row is created with zero trials, so AddLoginTrial later has a row to update.
            var userId = WebSecurity.GetUserId(requestParameter.UserName);
            // Both a membership account and a profile must exist. Either one missing yields the
            // same invalid-username-or-password message as a wrong password.
            if (WebSecurity.UserExists(requestParameter.UserName) && userProfile != null)
            {
                if (!LoginTrialsDBHelper.CheckLoginTrialExists(userId))
                {
                    var loginTrial = new LoginTrial
                    {
                        UserId = userId,
                        LastLoginDate = DateTime.Now,
                        TrialCount = 0
                    };
                    LoginTrialsDBHelper.SaveLoginTrial(loginTrial);
                }                
            }
            else
            {
                throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.InvalidUserNameOrPasswordWhenLogin);
            }
            // Wrong password: count the failure, possibly change the account status, then always
            // throw the generic invalid-credentials error.
            if (!ValidateUser(requestParameter.UserName, requestParameter.Password))
            {

                var notLoginForPastDays = Convert.ToInt32(SysConfigurationManager
                .GetConfParameterValue(Common.Constants.ConfParameterConstants.UsersNotLoginForPastDays));

                // Example: with LoginTrialsNumber at 3, the third failure inside the counting
                // window sets the status to BlockedAccount, saves it, and throws BlockedAccount
                // instead of the generic message.
                var loginTrial = AddLoginTrial(userId);
                if (loginTrial.TrialCount >= Convert.ToInt32(SysConfigurationManager
                    .GetConfParameterValue(Common.Constants.ConfParameterConstants.LoginTrialsNumber)))
                {                                        
                    userProfile.Status = (Int32)UserStatus.BlockedAccount;
                    UserProfileDBHelper.SaveUserProfile(userProfile);
                    responseParameter.Profile = null;
                    throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.BlockedAccount);
                }                
                else if (userProfile.ExpirationDate != null && userProfile.ExpirationDate < DateTime.Now)
                {
                    userProfile.Status = (Int32)UserStatus.ExpiredAccount;
                    UserProfileDBHelper.SaveUserProfile(userProfile);
                    responseParameter.Profile = null;
                }                
                else if (userProfile.LastActivityDate != null && userProfile.LastActivityDate < DateTime.Now.AddDays(-notLoginForPastDays))
                {
                    userProfile.Status = (Int32)UserStatus.DormantAccount;
                    UserProfileDBHelper.SaveUserProfile(userProfile);
                    responseParameter.Profile = null;
                }                
                responseParameter.Profile = null;
                throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.InvalidUserNameOrPasswordWhenLogin);
            }
            // The captcha limit applies only to Active users when the feature is enabled and the
            // client reports no valid captcha. It counts this user's detail rows from the same IP
            // within the configured minutes and rejects once the count reaches the threshold.
            // Example: threshold 5 with 5 rows in the window throws UserReachedLoginLimit.
            bool enableCaptcha = Convert.ToBoolean(SysConfigurationManager
                .GetConfParameterValue(Common.Constants.ConfParameterConstants.IsCaptchaEnabled));
            if (userProfile.Status == (Int32)UserStatus.Active && enableCaptcha)
            {
                if (!requestParameter.IsValidCaptcha)
                {
                    var timeToAllowCaptchaForNumberOfLoginTrials = Convert.ToInt32(SysConfigurationManager
                    .GetConfParameterValue(Common.Constants.ConfParameterConstants.TimeToAllowCaptchaForTheNumberOfLoginTrials));
                    var loginTrialsNumberAfterAlertingCaptcha = Convert.ToInt32(SysConfigurationManager
                    .GetConfParameterValue(Common.Constants.ConfParameterConstants.AllowCaptchaForNumberOfLoginTrials));
                    // The helper may return null, hence the null-conditional Where and the null
                    // check below; rows from other IPs are ignored.
                    var loginTrialsDetails = LoginTrialsDetailsDBHelper.GetLoginTrialDetailsByUserLoginTrialForLastMinutes(userId, timeToAllowCaptchaForNumberOfLoginTrials)
                        ?.Where(l => l.IpAddress == requestParameter.RequestIp).ToList();

                    if (loginTrialsDetails != null && loginTrialsDetails.Any() && loginTrialsDetails.Count >= loginTrialsNumberAfterAlertingCaptcha)
                    {
                        throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.UserReachedLoginLimit);
                    }
                }
            }

            // The misuse check counts the same user and IP rows within its own window. Since only
            // password-verified attempts write a detail row, this limits repeated successful
            // logins. Reaching the maximum blocks the account, logs a row noting the reason, and
            // throws.
            var misuseEnabled = Convert.ToBoolean(SysConfigurationManager
                .GetConfParameterValue(Common.Constants.ConfParameterConstants.MisuseEnabled));

            if (misuseEnabled)
            {
                var maxNumberOfLoginTrials = Convert.ToInt32(SysConfigurationManager
                    .GetConfParameterValue(Common.Constants.ConfParameterConstants.BlockUserForMaxNumberOfSuccessLoginTrials));
                var timeToBlockUserForMaxNumberOfSuccessLoginTrials = Convert.ToInt32(SysConfigurationManager
                    .GetConfParameterValue(Common.Constants.ConfParameterConstants.TimeToBlockUserForMaxNumberOfSuccessLoginTrials));
                var loginTrialsDetails = LoginTrialsDetailsDBHelper.GetLoginTrialDetailsByUserLoginTrialForLastMinutes(userId, timeToBlockUserForMaxNumberOfSuccessLoginTrials)
                ?.Where(l => l.IpAddress == requestParameter.RequestIp).ToList();

                if (loginTrialsDetails != null && loginTrialsDetails.Any() && loginTrialsDetails.Count >= maxNumberOfLoginTrials)
                {
                    userProfile.Status = (Int32)UserStatus.BlockedAccount;
                    UserProfileDBHelper.SaveUserProfile(userProfile);
                    AddLoginTrialDetails(userId, requestParameter.RequestIp, Common.Constants.UserModuleConstants.BlockedAccountForMissUse);
                    throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.BlockedAccountForMissUse);
                }
            }

            // Logs this verified attempt with an empty note. Failed passwords throw before this
            // line, so only verified attempts feed the captcha and misuse counts of later logins.
            AddLoginTrialDetails(userId, requestParameter.RequestIp, "");
        }

        /// <summary>
        /// Only Merchant, AggregatorMerchantAdmin and AggregatorAccountAdmin user types may log in
        /// here, and their merchant must exist. Any other type gets UserNotAuthorizes. The status
        /// checks follow, so statuses saved by earlier failed attempts take effect here.
        /// </summary>
        protected override void Execute(T requestParameter, R responseParameter)
        {
            if (userProfile != null)
            {
                if (userProfile.UserType == SystemUserType.Merchant.ToString() ||
                    userProfile.UserType == SystemUserType.AggregatorMerchantAdmin.ToString() ||
                    userProfile.UserType == SystemUserType.AggregatorAccountAdmin.ToString())
                {
                    if (MerchantDBHelper.GetMerchant(userProfile.MerchantRefId.GetValueOrDefault(), false) == null)
                    {
                        responseParameter.Profile = null;
                        throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.UserNotAuthorizes);
                    }
                }
                else
                {
                    responseParameter.Profile = null;
                    throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.UserNotAuthorizes);
                }

                if (userProfile.Status == (Int32)UserStatus.NotActiveYet)
                {
                    responseParameter.Profile = null;
                    throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.UserNotActive);
                }
                if (userProfile.Status == (Int32)UserStatus.BlockedAccount)
                {
                    responseParameter.Profile = null;
                    throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.BlockedAccount);
                }
                if (userProfile.Status == (Int32)UserStatus.ExpiredAccount)
                {
                    responseParameter.Profile = null;
                    throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.ExpiredAccount);
                }
                if (userProfile.Status == (Int32)UserStatus.DormantAccount)
                {
                    responseParameter.Profile = null;
                    throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.DormantAccount);
                }
                var message = string.Empty;

                // On failure the helper returns false with the message to throw; see
                // CheckBankAndUserActivity.
                if(!CheckBankAndUserActivity(userProfile, out message))
                {                 
                    responseParameter.Profile = null;
                    throw new SOLRANEXBusinessException(message);
                }

                // The code method is read per bank. "none" in any letter case turns the code off,
                // and a null or blank value falls back to "sms".
                var loginMethod = SysConfigurationManager.GetConfParameterValue(Common.Constants.ConfParameterConstants.OTPVerificationMethod, userProfile.BankId.GetValueOrDefault());

                if (loginMethod != null && !string.IsNullOrWhiteSpace(loginMethod) && loginMethod.ToLower().Equals("none"))
                {
                    responseParameter.HaveOTP = false;
                }
                else
                {
                    OtpVerificationMethod = loginMethod != null && !string.IsNullOrWhiteSpace(loginMethod)
                    ? loginMethod.ToLower()
                    : "sms";
                    responseParameter.HaveOTP = true;
                }

                responseParameter.VerificationMethod = OtpVerificationMethod;

                // After a successful check the failure counter is reset to 0 with the current
                // time. A user with no phone is rejected before the reset, so the counter keeps
                // its value.
                var loginTrial = SOLRANEX.DBHelper.LoginTrialsDBHelper.GetLoginTrialByUserId(userProfile.UserId);

                if (loginTrial != null)
                {
                    if (string.IsNullOrWhiteSpace(userProfile.Phone))
                    {
                        responseParameter.Profile = null;
                        throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.NoMobile);
                    }
                    loginTrial.TrialCount = 0;
                    loginTrial.LastLoginDate = DateTime.Now;
                    SOLRANEX.DBHelper.LoginTrialsDBHelper.SaveLoginTrial(loginTrial);
                }
            }

        }

        /// <summary>
        /// Runs only when Execute required a code; otherwise it goes straight to returning the
        /// profile.
        /// </summary>
        protected override void AfterExecute(T requestParameter, R responseParameter)
        {
            if (responseParameter.HaveOTP && !OtpVerificationMethod.ToLower().Equals("none"))
            {
                int otpValue;
                // Four bytes from the cryptographic generator are read as an unsigned int and
                // reduced mod 10000, giving 0 to 9999. "D4" pads it to four digits, e.g. 42
                // becomes "0042".
                using (var rng = RandomNumberGenerator.Create())
                {
                    var otpBytes = new byte[4];
                    rng.GetBytes(otpBytes);
                    otpValue = (int)(BitConverter.ToUInt32(otpBytes, 0) % 10000);
                }
                string otp = otpValue.ToString("D4");
                // The simulation flag is stored as an integer string, converted to int and then to
                // bool, so any non-zero value means simulation. In simulation nothing is sent and
                // a fixed code is stored instead.
                var isOtpSimulationString = ConfParameterConstants.IsOtpSimulation;
                var isOtpSimulation = Convert.ToBoolean(Convert.ToInt32(SysConfigurationManager.GetConfParameterValue(isOtpSimulationString)));
                if (!isOtpSimulation)
                {
                    bool smsSent = false;
                    bool emailSent = false;
                    // The merchant and terminal are looked up only to describe the notification. A
                    // missing one leaves its fields null rather than failing.
                    int merchantRefId = Convert.ToInt32(userProfile.MerchantRefId);
                    var merchant = MerchantDBHelper.GetMerchant(merchantRefId, false);

                    int terminalNodeId = Convert.ToInt32(userProfile.TerminalNodeId);
                    var terminal = TerminalDBHelper.GetTerminal(terminalNodeId);

                    Common.Message.BankNotificationManagement.BankNotificationModel notification = new Common.Message.BankNotificationManagement.BankNotificationModel()
                    {
                        MerchantId = merchant != null ? merchant.MerchantId.ToString() : null,
                        TerminalId = terminal != null ? terminal.TerminalId.ToString() : null,
                        Action = Common.Constants.BankNotificationManagementConstants.LoginUser,
                        MerchantName = merchant != null ? merchant.MerchantName : null,
                        MerchantRefId = merchant != null ? merchant.MerchantRefId.ToString() : null,
                        TerminalNodeId = terminal != null ? terminal.NodeId.ToString() : null
                    };
                    // SMS is used when the user's own method is SMS or Both, or when it is Default
                    // and the configured method is "sms" or "both". A null NotificationMethod
                    // takes the GetValueOrDefault value for the Default comparison.
                    if (userProfile.NotificationMethod == (int)UserNotificationType.SMS ||
                       userProfile.NotificationMethod == (int)UserNotificationType.Both ||
                       (userProfile.NotificationMethod.GetValueOrDefault() == (int)UserNotificationType.Default
                       && (OtpVerificationMethod.ToLower().Equals("sms") || OtpVerificationMethod.ToLower().Equals("both"))))
                    {
                        var OTPMessageTemplate = string.Empty;
                        // A bank-specific template is used when the user has a bank, otherwise the
                        // global one; the code fills placeholder {0}.
                        if (userProfile.BankId != null)
                        {
                            OTPMessageTemplate = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.OTPSMSMessageTemplate, userProfile.BankId);
                        }
                        else
                        {
                            OTPMessageTemplate = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.OTPSMSMessageTemplate);
                        }

                        // Two texts are built from the template: one with the real code and one
                        // with the code replaced by the same number of asterisks.
                        var isSent = SendSms(userProfile.Phone, string.Format(OTPMessageTemplate, otp), string.Format(OTPMessageTemplate, new string('*', otp.Length)), 0, userProfile.BankId, notification);
                        // A failed send throws at once, so with Both an SMS failure also prevents
                        // the email attempt.
                        if (!isSent)
                        {
                            responseParameter.Profile = null;
                            throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.SentMessage);
                        }
                        else
                        {
                            smsSent = true;
                        }
                    }

                    // Email follows the same rules as SMS, using the configured subject and an
                    // email-specific template.
                    if (userProfile.NotificationMethod == (int)UserNotificationType.Email ||
                        userProfile.NotificationMethod == (int)UserNotificationType.Both ||
                        (userProfile.NotificationMethod.GetValueOrDefault() == (int)UserNotificationType.Default
                        && (OtpVerificationMethod.ToLower().Equals("email") || OtpVerificationMethod.ToLower().Equals("both"))))
                    {
                        var OTPMessageTemplate = string.Empty;
                        var OTPSubject = string.Empty;


                        if (userProfile.BankId != null)
                        {
                            OTPMessageTemplate = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.OTPEmailMessageTemplate, userProfile.BankId);
                            OTPSubject = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.OTPEmailSubject, userProfile.BankId);

                        }
                        else
                        {
                            OTPMessageTemplate = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.OTPEmailMessageTemplate);
                            OTPSubject = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.OTPEmailSubject);
                        }

                        var isSent = SendEmail(userProfile.Email, OTPSubject,
                            string.Format(OTPMessageTemplate, otp), true, null, null, null, null, true, notification);
                        if (!isSent)
                        {
                            responseParameter.Profile = null;
                            throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.SentEmail);
                        }
                        else
                        {
                            emailSent = true;
                        }
                    }

                    // If neither channel applied, the login fails. Example: a Default user with
                    // the configured method "whatsapp" matches neither branch and gets
                    // SentMessage.
                    if (!emailSent && !smsSent)
                    {
                        responseParameter.Profile = null;
                        throw new SOLRANEXBusinessException(Common.Constants.UserModuleConstants.SentMessage);
                    }
                }
                else
                {
                    otp = "1111";
                }
                // The expiry setting is split on ':' as minutes and seconds, e.g. "02:30" gives
                // 2*60+30 = 150 seconds. Only time-of-day values are stored, next to the full
                // Date.
                var verificationCodeExpirationTime = SysConfigurationManager.GetConfParameterValue(Common.Constants.ConfParameterConstants.VerificationCodeExpiryTime);
                string[] ExpireyTime = verificationCodeExpirationTime.Split(':');
                int minutes = Convert.ToInt32(ExpireyTime[0]);
                int seconds = Convert.ToInt32(ExpireyTime[1]);
                int totalSeconds = seconds + (minutes * 60);
                TimeSpan nowtime = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                var verificationCode = new Common.DbPropertyLayer.LoginVerification
                {
                    Message = string.Format(Common.Constants.UserModuleConstants.OtpMessage, otp),
                    Date = DateTime.Now,
                    Time = nowtime,
                    ExpiryTime = (DateTime.Now.AddSeconds(totalSeconds)).TimeOfDay,
                    UserId = userProfile.UserId,
                    VerifactionCode = otp
                    
                };

                LoginVerificationsDBHelper.SaveLoginVerifications(verificationCode);
            }

            // The profile and the raw expiry setting are returned both with and without a code;
            // earlier failures have already thrown.
            responseParameter.Profile = userProfile;
            ((Common.Message.PrivoraBillMessages.UserLoginRes)responseParameter).VerificationCodeExpiryTime = SysConfigurationManager.GetConfParameterValue(Common.Constants.ConfParameterConstants.VerificationCodeExpiryTime);
            responseParameter.Success = SuccessEnum.Success;
        }

        /// <summary>
        /// Delegates to the configured membership provider, which must be a
        /// SimpleMembershipProvider or the cast throws InvalidCastException.
        /// </summary>
        private bool ValidateUser(string userName, string password)
        {
            SimpleMembershipProvider customMemeberShip = (SimpleMembershipProvider)Membership.Provider;
            return customMemeberShip.ValidateUser(userName, password);
        }

        /// <summary>
        /// Changes the counter only for Active users. A failure within TimeToVaildateUser minutes
        /// of the last one increments it; otherwise it restarts at 1. Example: with a 30-minute
        /// window, a count of 2 set 10 minutes ago becomes 3, but set 45 minutes ago becomes 1. For
        /// other statuses the row is returned unchanged.
        /// </summary>
        private LoginTrial AddLoginTrial(int userId)
        {
            var user = UserProfileDBHelper.GetUserProfile(userId, false);
            var loginTrial = LoginTrialsDBHelper.GetLoginTrialByUserId(userId);
            if (user.Status == (Int32)UserStatus.Active)
            {
                if (DateTime.Now.Subtract(loginTrial.LastLoginDate).TotalMinutes < Convert.ToInt32(SysConfigurationManager
                        .GetConfParameterValue(Common.Constants.ConfParameterConstants.TimeToVaildateUser)))
                {
                    loginTrial.TrialCount += 1;
                    loginTrial.LastLoginDate = DateTime.Now;
                }
                else
                {
                    loginTrial.TrialCount = 1;
                    loginTrial.LastLoginDate = DateTime.Now;

                }
                LoginTrialsDBHelper.SaveLoginTrial(loginTrial);
            }
            return loginTrial;
        }

        /// <summary>
        /// Appends one row per call with the current time, IP and an optional note; the captcha and
        /// misuse checks count these rows.
        /// </summary>
        private void AddLoginTrialDetails(int userId, string ipAddress, string notes = "")
        {
            var loginTrialDetail = new LoginTrialsDetails
            {
                UserId = userId,
                DateTime = DateTime.Now,
                IpAddress = ipAddress,
                Notes = notes
            };
            LoginTrialsDetailsDBHelper.Save(loginTrialDetail);
        }

        /// <summary>
        /// Users with no role, or the SystemAdmin role, skip every check and pass. Otherwise the
        /// user's bank must be active when set. Merchant, MerchantAdmin and Cashier roles need an
        /// existing merchant with terminals active. A cashier assigned a terminal also needs it
        /// Enabled, while a cashier with no terminal passes that check. A false result comes with
        /// the message to report; true comes with an empty one.
        /// </summary>
        private bool CheckBankAndUserActivity(UserProfile user, out string outMessage)
        {
            var userRole = UserProfileDBHelper.GetUserRole(user.UserId);

            if (!string.IsNullOrEmpty(userRole) && userRole != SystemUserType.SystemAdmin.ToString())
            {
                if (user.BankId != null)
                {
                    long bankId = Convert.ToInt64(user.BankId);
                    var bank = BankDBHelper.GetBank(bankId);

                    if (!bank.IsActive)
                    {
                        outMessage = Common.Constants.UserModuleConstants.BankInActiveWhenLogin;
                        return false;
                    }
                }

                if (userRole == SystemUserType.Merchant.ToString() ||
                    userRole == SystemUserType.MerchantAdmin.ToString() ||
                    userRole == SystemUserType.Cashier.ToString())
                {
                    int merchantRefId = Convert.ToInt32(user.MerchantRefId);
                    var merchant = MerchantDBHelper.GetMerchant(merchantRefId, false);
                    if (merchant == null || !merchant.IsTerminalsActive)
                    {
                        outMessage = Common.Constants.MerchantModuleConstants.MerchantTerminalsInActive;
                        return false;
                    }
                }

                if (userRole == SystemUserType.Cashier.ToString())
                {
                    if (user.TerminalNodeId != null)
                    {
                        int terminalnodeId = Convert.ToInt32(user.TerminalNodeId);
                        var terminal = TerminalDBHelper.GetTerminal(terminalnodeId);

                        if (terminal.Status != (Int32)TerminalStatus.Enabled)
                        {
                            outMessage = Common.Constants.TerminalModuleConstants.TerminalsInActive;
                            return false;
                        }
                    }
                }
            }
            outMessage = string.Empty;
            return true;
        }
    }
}
