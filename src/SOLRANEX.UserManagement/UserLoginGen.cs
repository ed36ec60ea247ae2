/*
 * Handles a username and password login, and for an accepted login it issues a one-time code by
 * SMS and/or email. ValidateRequest loads the profile by user name. BeforeExecute checks the
 * password, counts failed attempts and may mark the account Blocked, Expired or Dormant, then
 * applies the captcha and misuse limits. Those limits count the per-request trial detail rows that
 * BeforeExecute itself writes. Execute rejects non-active accounts and inactive banks, merchants,
 * terminals or branches, picks the code channel and resets the failure counter. AfterExecute
 * generates, sends and stores the code. The fields userProfile and OtpVerificationMethod are set
 * by earlier steps and read by later ones, so the four steps must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Web.Security;
using WebMatrix.WebData;
using Common.Constants;
using Common.Constants.Resources;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.BankNotificationManagement;
using Common.Message.UserMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Definitions.Transform;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SystemConfigurationManager = Framework.Manager.SysConfigurationManager;

namespace SOLRANEX.UserManagement
{
	/// <summary>
	/// Closes the generic operation over the base request and response types and adds no members.
	/// </summary>
	public class UserLogin : UserLogin<UserLoginReq, UserLoginRes>
	{

	}
	public class UserLogin<T, R> : TransformOperationBase<T, R> where T : UserLoginReq, new() where R : UserLoginRes, new()
	{
		#region Properties
		/// <summary>
		/// Returns true so the operation can be called without an authenticated user.
		/// </summary>
		public override bool AllowAnonymous
		{
			get { return true; }
		}

		/// <summary>
		/// Returns true so login is not stopped by the maintenance-mode check.
		/// </summary>
		protected override bool IgnoreCheckMaintenanceMode
		{
			get { return true; }
		}

		#endregion

		#region Methods
		/// <summary>
		/// Set in Execute to "sms", "email", "both" or the lowercased bank setting, and read in
		/// AfterExecute to choose channels. It stays empty if NotificationMethod matches no switch
		/// case.
		/// </summary>
		public string OtpVerificationMethod = string.Empty;
		/// <summary>
		/// Loaded in ValidateRequest and may be null there; BeforeExecute turns a null profile into
		/// the invalid-credentials error.
		/// </summary>
		public UserProfile userProfile { get; set; }

		protected override void ValidateRequest(T requestParameter)
		{
			// An empty user name or password fails before any database lookup.
			if (string.IsNullOrEmpty(requestParameter.UserName) || string.IsNullOrEmpty(requestParameter.Password))
			{
				SOLRANEXSystemException ex = new SOLRANEXSystemException(global::Common.Constants.BusinessExceptionConstants.SetUserNameAndPassword);
				throw ex;
			}

			userProfile = UserProfileDBHelper.GetUserProfileByUserName(requestParameter.UserName);
		}

		protected override void BeforeExecute(T requestParameter, R responseParameter)
		{
			// The id is fetched before the existence check and keys every trial and detail row
			// written below.
			int userId = WebSecurity.GetUserId(requestParameter.UserName);
			bool IsValidCaptchaEnable = false;
			bool isMissuseEnable = false;
			// An unknown user name and a missing profile give the same error as a wrong password.
			if (WebSecurity.UserExists(requestParameter.UserName) && userProfile != null)
			{
				// Ensures a LoginTrial row exists, so AddLoginTrial can read its LastLoginDate on
				// a later failure.
				if (!(LoginTrialsDBHelper.CheckLoginTrialExists(userId)))
				{
					LoginTrial loginTrial = new LoginTrial() { UserId = userId, LastLoginDate = DateTime.Now, TrialCount = 0 };
					LoginTrialsDBHelper.SaveLoginTrial(loginTrial);
				}
			}
			else
			{
				SOLRANEXBusinessException ex = new SOLRANEXBusinessException(UserModuleConstants.InvalidUserNameOrPasswordWhenLogin);
				throw ex;
			}

			if (!(ValidateUser(requestParameter.UserName, requestParameter.Password)))
			{

				int userNotLoginForPastDays = Convert.ToInt32(SystemConfigurationManager.GetConfParameterValue(global::Common.Constants.ConfParameterConstants.UsersNotLoginForPastDays));
				int firstTimeLoginDormantDuration = Convert.ToInt32(SystemConfigurationManager.GetConfParameterValue(global::Common.Constants.ConfParameterConstants.FirstTimeLoginDormantDuration));

				// AddLoginTrial raises the counter only for Active accounts; for other statuses it
				// returns the stored count unchanged.
				LoginTrial loginTrial = AddLoginTrial(userId);

				// Example: with LoginTrialsNumber 3, the third failure inside the validation
				// window makes TrialCount 3, so the account is saved as Blocked.
				if (loginTrial.TrialCount >= Convert.ToInt32(SystemConfigurationManager.GetConfParameterValue(global::Common.Constants.ConfParameterConstants.LoginTrialsNumber)))
				{
					userProfile.Status = (int)Status.Blocked;
					UserProfileDBHelper.SaveUserProfile(userProfile);
					responseParameter.Profile = null;

					throw new SOLRANEXBusinessException(UserModuleConstants.BlockedAccount);
				}

				// Expiry and dormancy are only evaluated on a failed password. The new status is
				// saved, yet the caller still gets the invalid-credentials error below; Execute
				// reports the status on a later attempt.
				if (userProfile.ExpirationDate != null && userProfile.ExpirationDate < DateTime.Now)
				{
					userProfile.Status = (int)Status.Expired;
					UserProfileDBHelper.SaveUserProfile(userProfile);
					responseParameter.Profile = null;
				}

				// A user who never had activity is judged by membership creation date. With
				// FirstTimeLoginDormantDuration 30, an account created 40 days ago becomes
				// Dormant. Otherwise the last activity date is compared against
				// UsersNotLoginForPastDays.
				if (userProfile.LastActivityDate == null)
				{
					WebPagesMembership use = webpages_MembershipDBHelper.Getwebpages_Membership(userId);
					if (use != null && use.CreateDate < DateTime.Now.AddDays(-firstTimeLoginDormantDuration))
					{
						userProfile.Status = (int)Status.Dormant;
						UserProfileDBHelper.SaveUserProfile(userProfile);
						responseParameter.Profile = null;
					}
				}
				else if (userProfile.LastActivityDate != null && userProfile.LastActivityDate < DateTime.Now.AddDays(-userNotLoginForPastDays))
				{
					userProfile.Status = (int)Status.Dormant;
					UserProfileDBHelper.SaveUserProfile(userProfile);
					responseParameter.Profile = null;
				}
				responseParameter.Profile = null;
				SOLRANEXBusinessException ex = new SOLRANEXBusinessException(UserModuleConstants.InvalidUserNameOrPasswordWhenLogin);
				throw ex;
			}


			// Applies only to Active accounts with captcha enabled and no valid captcha. Example:
			// with a limit of 5 in 10 minutes, five detail rows in that window reject the request.
			IsValidCaptchaEnable = (Convert.ToBoolean(SystemConfigurationManager.GetConfParameterValue(global::Common.Constants.ConfParameterConstants.IsCaptchaEnabled)));
			if (userProfile.Status == (int)Status.Active && IsValidCaptchaEnable)
			{
				if (!requestParameter.IsValidCaptcha)
				{
					int timeToAllowCaptcha = Convert.ToInt32(SystemConfigurationManager.GetConfParameterValue(global::Common.Constants.ConfParameterConstants.TimeToAllowCaptchaForTheNumberOfLoginTrials));
					int allowCaptchaForNumberOfLoginTrials = Convert.ToInt32(SystemConfigurationManager.GetConfParameterValue(global::Common.Constants.ConfParameterConstants.AllowCaptchaForNumberOfLoginTrials));
					List<LoginTrialsDetails> LoginTrialsDetails = LoginTrialsDetailsDBHelper.GetLoginTrialDetailsByUserLoginTrialForLastMinutes(userId, timeToAllowCaptcha);
					if (LoginTrialsDetails != null && LoginTrialsDetails.Any())
					{
						if (LoginTrialsDetails.Count >= allowCaptchaForNumberOfLoginTrials)
						{
							throw new SOLRANEXBusinessException(UserModuleConstants.UserReachedLoginLimit);
						}
					}
				}
			}

			// Counts detail rows from requests that passed the password check. Example: with a
			// limit of 10 in 60 minutes, a tenth row in that hour blocks the account.
			isMissuseEnable = (Convert.ToBoolean(SystemConfigurationManager.GetConfParameterValue(ConfParameterConstants.MisuseEnabled)));
			if (isMissuseEnable)
			{
				int blockingUserMaxLoginTrialsCount = Convert.ToInt32(SystemConfigurationManager.GetConfParameterValue(global::Common.Constants.ConfParameterConstants.BlockUserForMaxNumberOfSuccessLoginTrials));
				int blockingUserMaxLoginTrialsPeriod = Convert.ToInt32(SystemConfigurationManager.GetConfParameterValue(global::Common.Constants.ConfParameterConstants.TimeToBlockUserForMaxNumberOfSuccessLoginTrials));
				List<LoginTrialsDetails> blockingLoginTrialsDetails = LoginTrialsDetailsDBHelper.GetLoginTrialDetailsByUserLoginTrialForLastMinutes(userId, blockingUserMaxLoginTrialsPeriod);
				if (blockingLoginTrialsDetails != null && blockingLoginTrialsDetails.Any())
				{
					if (blockingLoginTrialsDetails.Count >= blockingUserMaxLoginTrialsCount)
					{
						userProfile.Status = (int)Status.Blocked;
						UserProfileDBHelper.SaveUserProfile(userProfile);

						// Records the rejected request with a misuse note before the account is
						// reported as blocked.
						AddLoginTrialDetails(userId, (((TransformRequestBase)(object)requestParameter)).RequestIp, UserModuleConstants.BlockedAccountForMissUse);
						throw new SOLRANEXBusinessException(UserModuleConstants.BlockedAccountForMissUse);
					}
				}
			}

			// One row per request that got past the password and limits; these are the rows the
			// captcha and misuse windows count.
			AddLoginTrialDetails(userId, (((TransformRequestBase)(object)requestParameter)).RequestIp, "");
		}

		protected override void Execute(T requestParameter, R responseParameter)
		{
			if (userProfile != null)
			{
				#region Do not allow login for virtual terminals in production
				// Terminal users linked to a virtual terminal get the invalid-credentials error
				// when the environment name is Production.
				if (userProfile.UserType == SystemUserType.Terminal.ToString())
				{
					if (userProfile.TerminalNodeId != null)
					{
						var terminalNodeId = userProfile.TerminalNodeId;
						var Terminal = TerminalDBHelper.GetTerminal(terminalNodeId.GetValueOrDefault());
						if (Terminal != null && Terminal.TerminalTypeId == (int)TerminalTypeEnum.VirtualTerminal && SOLRANEX_App_GlobalResources.EnvironmentName == EnvironmentName.Production.ToString())
						{
							throw new SOLRANEXBusinessException(UserModuleConstants.InvalidUserNameOrPasswordWhenLogin);
						}
					}
				}
				#endregion

				// Statuses saved by earlier failed attempts stop the login here even when the
				// password is correct.
				if (userProfile.Status == (int)Status.NotActive)
				{
					responseParameter.Profile = null;
					throw new SOLRANEXBusinessException(UserModuleConstants.UserNotActive);
				}

				if (userProfile.Status == (int)Status.Blocked)
				{
					responseParameter.Profile = null;
					throw new SOLRANEXBusinessException(UserModuleConstants.BlockedAccount);
				}
				if (userProfile.Status == (int)Status.Expired)
				{
					responseParameter.Profile = null;
					throw new SOLRANEXBusinessException(UserModuleConstants.ExpiredAccount);
				}
				if (userProfile.Status == (int)Status.Dormant)
				{
					responseParameter.Profile = null;
					throw new SOLRANEXBusinessException(UserModuleConstants.DormantAccount);
				}
				string message = string.Empty;

				// The helper supplies the rejection message through the out parameter.
				if (!CheckBankAndUserActivity(userProfile, out message))
				{
					responseParameter.Profile = null;
					throw new SOLRANEXBusinessException(message);
				}

				// With no per-user choice, the bank-level setting decides. "none" (any case) turns
				// the code off, blank or null falls back to "sms", and any other value is used
				// lowercased.
				if (userProfile.NotificationMethod == null || userProfile.NotificationMethod == (int)UserNotificationType.Default)
				{
					string OtpVerificationMethodConfParameter = SystemConfigurationManager.GetConfParameterValue(ConfParameterConstants.OTPVerificationMethod, userProfile.BankId.GetValueOrDefault());
					if (OtpVerificationMethodConfParameter != null && !string.IsNullOrWhiteSpace(OtpVerificationMethodConfParameter) && OtpVerificationMethodConfParameter.ToLower().Equals("none"))
					{
						responseParameter.HaveOTP = false;
					}
					else
					{
						OtpVerificationMethod = OtpVerificationMethodConfParameter != null && !string.IsNullOrWhiteSpace(OtpVerificationMethodConfParameter) ? OtpVerificationMethodConfParameter.ToLower() : "sms";
						responseParameter.HaveOTP = true;
					}
				}
				else
				{
					// An explicit per-user channel always requires a code.
					switch (userProfile.NotificationMethod)
					{
						case (int)UserNotificationType.SMS:
							OtpVerificationMethod = "sms";
							break;
						case (int)UserNotificationType.Email:
							OtpVerificationMethod = "email";
							break;
						case (int)UserNotificationType.Both:
							OtpVerificationMethod = "both";
							break;
					}
					responseParameter.HaveOTP = true;
				}
				responseParameter.VerificationMethod = OtpVerificationMethod;

				// After a successful check the failure counter resets and the date is stamped, so
				// the next failure starts a fresh window. A phone number is required here
				// whichever channel is used.
				LoginTrial loginTrial = LoginTrialsDBHelper.GetLoginTrialByUserId(userProfile.UserId);
				if (loginTrial != null)
				{
					if (String.IsNullOrWhiteSpace(userProfile.Phone))
					{
						responseParameter.Profile = null;
						throw new SOLRANEXBusinessException(UserModuleConstants.NoMobile);
					}
					loginTrial.TrialCount = 0;
					loginTrial.LastLoginDate = DateTime.Now;
					LoginTrialsDBHelper.SaveLoginTrial(loginTrial);
				}
			}
		}

		protected override void AfterExecute(T requestParameter, R responseParameter)
		{
			#region OTP
			// Repeats the "none" check because OtpVerificationMethod may hold the lowercased bank
			// setting.
			if (responseParameter.HaveOTP == true && !OtpVerificationMethod.ToLower().Equals("none"))
			{
				int otpNumber;
				using (var randomGenerator = RandomNumberGenerator.Create())
				{
					byte[] randomBytes = new byte[4];
					randomGenerator.GetBytes(randomBytes);
					// Four random bytes read as an unsigned integer, modulo 10000, give 0 to 9999.
					// "D4" then pads the value, so 42 becomes "0042".
					otpNumber = (int)(BitConverter.ToUInt32(randomBytes, 0) % 10000);
				}
				string OTP = otpNumber.ToString("D4");
				var UserNamesForcedOTP = SystemConfigurationManager.GetConfParameterValue(ConfParameterConstants.UserNamesForcedOTP);
				// The setting is a comma-separated list, and matching is exact and case-sensitive;
				// index -1 means the user is not listed.
				int index = UserNamesForcedOTP.Split(',').ToList().FindIndex(s => s == requestParameter.UserName);
				// The simulation setting is stored as an integer. The code is sent when that
				// setting is 0 or the user is listed; otherwise the fixed code below is stored and
				// nothing is sent.
				if (!Convert.ToBoolean(Convert.ToInt32(SystemConfigurationManager.GetConfParameterValue(ConfParameterConstants.IsOtpSimulation))) || index != -1)
				{
					BankNotificationModel bankNotificationModel = null;
					if (userProfile != null && userProfile.BankId != null)
					{
						// The notification model is only built when the bank configuration has a
						// positive HostRefIdForNotification. A merchant link is preferred over a
						// terminal link.
						BankConfiguration config = CacheManager.Instance.GetBankConfiguration((long)(userProfile.BankId));
						if (config != null && config.HostRefIdForNotification != null && config.HostRefIdForNotification > 0)
						{
							Merchant merchant = null;
							Terminal terminal = null;
							if (userProfile.MerchantRefId != null)
							{
								merchant = MerchantDBHelper.GetMerchant((long)userProfile.MerchantRefId, false);
								if (merchant != null)
								{
									terminal = TerminalDBHelper.GetOneDefaultTerminalByMerchantRefId(merchant.MerchantRefId);
								}
							}
							else if (userProfile.TerminalNodeId != null)
							{
								terminal = TerminalDBHelper.GetTerminal((long)userProfile.TerminalNodeId);
								if (terminal != null)
								{
									merchant = MerchantDBHelper.GetMerchant((long)terminal.NodeId, false);
								}
							}
							bankNotificationModel = new BankNotificationModel()
							{
								MerchantId = merchant != null ? merchant.MerchantId.ToString() : null,
								Action = BankNotificationManagementConstants.LoginUser,
								MerchantName = merchant != null ? merchant.MerchantName : null,
								TerminalId = terminal != null ? terminal.TerminalId.ToString() : null,
								MerchantRefId = merchant != null ? merchant.MerchantRefId.ToString() : null,
								TerminalNodeId = terminal != null ? terminal.NodeId.ToString() : null,
								GeneratedOtp = OTP,
							};
						}
					}


					bool smsSent = false, emailSent = false;

					// SMS is used for the SMS and Both choices, or for a default profile whose
					// resolved method is sms or both.
					if (userProfile.NotificationMethod == (int)UserNotificationType.SMS || userProfile.NotificationMethod == (int)UserNotificationType.Both
						|| ((userProfile.NotificationMethod == null || userProfile.NotificationMethod == (int)UserNotificationType.Default) && (OtpVerificationMethod.ToLower().Equals("sms") || OtpVerificationMethod.ToLower().Equals("both"))))
					{
						string smsTemplate = string.Empty;
						if (userProfile.BankId != null)
						{
							smsTemplate = SystemConfigurationManager.GetConfParameterValue(ConfParameterConstants.OTPSMSMessageTemplate, userProfile.BankId);

						}
						else
						{
							smsTemplate = SystemConfigurationManager.GetConfParameterValue(ConfParameterConstants.OTPSMSMessageTemplate);
						}
						// The second text has the code replaced by asterisks of the same length,
						// alongside the real message.
						bool isSmsSent = SendSms(userProfile.Phone, string.Format(smsTemplate, OTP), string.Format(smsTemplate, new string('*', OTP.Length)), default(long), userProfile.BankId, bankNotificationModel);
						if (isSmsSent == false)
						{
							responseParameter.Profile = null;
							throw new SOLRANEXBusinessException(UserModuleConstants.SentMessage);
						}
						else
						{
							smsSent = true;
						}

					}
					// Reached only if any SMS step succeeded, because a failed SMS throws first.
					if (userProfile.NotificationMethod == (int)UserNotificationType.Email || userProfile.NotificationMethod == (int)UserNotificationType.Both
						|| ((userProfile.NotificationMethod == null || userProfile.NotificationMethod == (int)UserNotificationType.Default) && (OtpVerificationMethod.ToLower().Equals("email") || OtpVerificationMethod.ToLower().Equals("both"))))
					{
						string emailTemplate = string.Empty;
						string emailSubject = string.Empty;
						if (userProfile.BankId != null)
						{
							emailTemplate = SystemConfigurationManager.GetConfParameterValue(ConfParameterConstants.OTPEmailMessageTemplate, userProfile.BankId);
							emailSubject = SystemConfigurationManager.GetConfParameterValue(ConfParameterConstants.OTPEmailSubject, userProfile.BankId);
						}
						else
						{
							emailTemplate = SystemConfigurationManager.GetConfParameterValue(ConfParameterConstants.OTPEmailMessageTemplate);
							emailSubject = SystemConfigurationManager.GetConfParameterValue(ConfParameterConstants.OTPEmailSubject);
						}
						bool isEmailSent = SendEmail(userProfile.Email, emailSubject, string.Format(emailTemplate, OTP), true, null, null, userProfile.BankId, bankNotificationModel: bankNotificationModel);

						if (isEmailSent == false)
						{
							responseParameter.Profile = null;
							throw new SOLRANEXBusinessException(UserModuleConstants.SentEmail);
						}
						else
						{
							emailSent = true;
						}
					}
					// Raised when neither channel condition matched, for example when the resolved
					// method is an unrecognised bank setting.
					if (!emailSent && !smsSent)
					{
						responseParameter.Profile = null;
						throw new SOLRANEXBusinessException(UserModuleConstants.SentMessage);
					}
				}
				else
				{
					OTP = "1111";
				}

				// The setting is read as "minutes:seconds". Example: "02:30" gives 2*60+30 = 150
				// seconds.
				string verificationCodeExpiryTime = SystemConfigurationManager.GetConfParameterValue(ConfParameterConstants.VerificationCodeExpiryTime);
				string[] verificationCodeExpiryTimeArray = verificationCodeExpiryTime.Split(':');
				int minutes = Convert.ToInt32(verificationCodeExpiryTimeArray[0]);
				int seconds = Convert.ToInt32(verificationCodeExpiryTimeArray[1]);
				int ExpTime = seconds + (minutes * 60);
				TimeSpan timeSpan = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);


				// The date and time of day are stored separately, and the expiry is stored only as
				// a time of day.
				LoginVerification loginVerification = new LoginVerification()
				{
					Message = string.Format(UserModuleConstants.OtpMessage, OTP),
					Date = DateTime.Now,
					Time = timeSpan,
					ExpiryTime = new TimeSpan(DateTime.Now.AddSeconds(ExpTime).Hour, DateTime.Now.AddSeconds(ExpTime).Minute, DateTime.Now.AddSeconds(ExpTime).Second),
					UserId = userProfile.UserId,
					VerifactionCode = OTP
				};
				SOLRANEX.DBHelper.LoginVerificationsDBHelper.SaveLoginVerifications(loginVerification);
			}
			#endregion

		
			// On every path that does not throw, the profile is returned with success.
			responseParameter.Profile = userProfile;
			(responseParameter).VerificationCodeExpiryTime =
				(SystemConfigurationManager.GetConfParameterValue(global::Common.Constants.ConfParameterConstants.VerificationCodeExpiryTime));
			(responseParameter).Success = global::Framework.Definitions.SuccessEnum.Successful;
		}

		private bool ValidateUser(string userName, string password)
		{
			// The cast requires the configured membership provider to be a
			// SimpleMembershipProvider; any other provider makes the cast throw.
			return (((SimpleMembershipProvider)Membership.Provider)).ValidateUser(userName, password);
		}

		private LoginTrial AddLoginTrial(int userId)
		{
			// Reads the profile again from the database by id, not from the userProfile field.
			UserProfile userProfile = UserProfileDBHelper.GetUserProfile(userId, false);

			LoginTrial loginTrial = LoginTrialsDBHelper.GetLoginTrialByUserId(userId);
			if (userProfile.Status == (int)Status.Active)
			{
				// Example: with TimeToVaildateUser 15, a previous failure 10 minutes ago adds 1 to
				// the count, while one 20 minutes ago resets it to 1.
				TimeSpan timeDifference = (DateTime.Now).Subtract(loginTrial.LastLoginDate);
				if (timeDifference.TotalMinutes < Convert.ToInt32(SystemConfigurationManager.GetConfParameterValue(global::Common.Constants.ConfParameterConstants.TimeToVaildateUser)))
				{
					loginTrial.TrialCount = loginTrial.TrialCount + 1;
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
		/// Normal logins pass an empty note; only the misuse block passes a message.
		/// </summary>
		private void AddLoginTrialDetails(int userId, string ipAddress, string notes = "")
		{
			LoginTrialsDetails loginTrialsDetails = new LoginTrialsDetails()
			{
				UserId = userId,
				DateTime = DateTime.Now,
				IpAddress = ipAddress,
				Notes = notes
			};

			LoginTrialsDetailsDBHelper.Save(loginTrialsDetails);
		}

		/// <summary>
		/// Returns false with a message at the first inactive bank, merchant, terminal or branch.
		/// An empty role passes every check.
		/// </summary>
		private bool CheckBankAndUserActivity(UserProfile user, out string outMessage)
		{
			string role = UserProfileDBHelper.GetUserRole(user.UserId);

			if (!string.IsNullOrEmpty(role))
			{
				// Any non-System role that has a bank is checked against that bank's active flag.
				if (role != SystemUserType.System.ToString())
				{
					if (user.BankId != null)
					{
						long bankId = Convert.ToInt64(user.BankId);
						var bank = BankDBHelper.GetBank(bankId);
						if (!bank.IsActive)
						{
							outMessage = UserModuleConstants.BankInActiveWhenLogin;
							return false;
						}
					}
				}

				if (role == SystemUserType.Merchant.ToString()
					|| role == SystemUserType.MerchantUser.ToString()
					|| role == SystemUserType.MerchantUserFinancial.ToString())
				{
					// A missing merchant or a merchant whose terminals are inactive rejects
					// merchant-side roles.
					int merchantRefId = Convert.ToInt32(user.MerchantRefId);
					var merchant = MerchantDBHelper.GetMerchant(merchantRefId, false);
					if (merchant == null || !merchant.IsTerminalsActive)
					{
						outMessage = MerchantModuleConstants.MerchantTerminalsInActive;
						return false;
					}
				}
				if (role == SystemUserType.Terminal.ToString())
				{
					if (user.TerminalNodeId != null)
					{
						int terminalNodeId = Convert.ToInt32(user.TerminalNodeId);
						var terminal = TerminalDBHelper.GetTerminal(terminalNodeId);
						// A linked terminal whose status is anything but Active rejects the
						// terminal user.
						if (terminal.Status != (int)TerminalStatus.Active)
						{
							outMessage = TerminalModuleConstants.TerminalsInActive;
							return false;
						}
					}
				}
				if (role == SystemUserType.MerchantBranchUser.ToString())
				{
					// The branch id is taken from the userProfile field; a missing or deleted
					// branch rejects the login.
					SearchMerchantBranch merchantBranch = MerchantBranchDBHelper.GetMerchantBranch(userProfile.MerchantBranchId.GetValueOrDefault());
					if (merchantBranch == null || merchantBranch.IsDeleted)
					{
						outMessage = UserModuleConstants.MerchantBranchNotActive;
						return false;
					}
				}
			}
			outMessage = string.Empty;
			return true;

		}

		#endregion
	}
}
