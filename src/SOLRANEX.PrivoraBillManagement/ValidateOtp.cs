/*
 * Handles the one-time-code step of a login. It checks the password and account status, then
 * either builds the signed-in user's response or records a failed attempt. ValidateRequest loads
 * the UserProfile by user name and keeps it on the instance, and BeforeExecute and Execute both
 * read that property, so they rely on it having run first. On success, Execute fills the response
 * with role, menu, merchant details, logo and a new session ID, pruning and renaming menu entries
 * by role, merchant type, bank configuration and environment. On failure it updates the
 * LoginTrials record and always ends by throwing a business exception, with the response Status
 * set to 2 (blocked), 3 (dormant) or 4 (expired) where one of those applies.
 */
using Common.Constants;
using Common.Constants.Resources;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.PrivoraBillMessages;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using WebMatrix.WebData;

namespace SOLRANEX.PrivoraBillManagement
{
    public class ValidateOtp<T, R> : PrivoraBillOperationBase<T, R> where T : ValidateOtpReq, new() where R : ValidateOtpRes, new()
    {
        /// <summary>
        /// Returns true, marking the operation as usable without an authenticated caller; the
        /// identity comes only from the user name and password in the request.
        /// </summary>
        public override bool AllowAnonymous
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// The limit on counted failures before blocking, read from configuration once as each
        /// instance is constructed; Convert.ToInt32 turns a null setting into 0. Counts are
        /// compared with &gt;=, so with a value of 3 the third counted failure blocks.
        /// </summary>
        private int loginTrialsCounts = Convert.ToInt32(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.LoginTrialsNumber

            ));
        /// <summary>
        /// Set in ValidateRequest and read by BeforeExecute and Execute, so it carries the
        /// looked-up account across the steps of one call.
        /// </summary>
        public UserProfile UserProfile { get; set; }
        protected override void ValidateRequest(T requestParameter)
        {

            // A verification code is required only when HaveOTP is set, and a whitespace-only code
            // counts as missing.
            if (string.IsNullOrWhiteSpace(requestParameter.VerificationCode) && requestParameter.HaveOTP)
            {
                throw new SOLRANEXSystemException(UserModuleConstants.SetVerificationCode);
            }

            // The profile is loaded here, ahead of the password check, so the later steps can read
            // its status, ids and dates.
            UserProfile = SOLRANEX.DBHelper.UserProfileDBHelper.GetUserProfileByUserName(requestParameter.UserName);
        }

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            // The password is checked through the SimpleMembership provider before any status
            // test, so a wrong password gives the same error whatever the account's state, and
            // Profile is cleared on the response.
            if (!ValidateUser(requestParameter.UserName, requestParameter.Password))
            {
                responseParameter.Profile = null;
                throw new SOLRANEXBusinessException(UserModuleConstants.InvalidUserNameOrPasswordWhenLogin);
            }

            // Stored status codes map one to one onto the response Status before throwing: 2 is
            // blocked, 4 is expired and 3 is dormant. Any other value, such as 0, goes on to
            // Execute.
            if (UserProfile.Status == 2)
            {
                responseParameter.Status = 2;
                throw new SOLRANEXBusinessException(UserModuleConstants.BlockedAccount);
            }
            if (UserProfile.Status == 4)
            {
                responseParameter.Status = 4;
                throw new SOLRANEXBusinessException(UserModuleConstants.ExpiredAccount);
            }
            if (UserProfile.Status == 3)
            {
                responseParameter.Status = 3;
                throw new SOLRANEXBusinessException(UserModuleConstants.DormantAccount);
            }

            var loginTrial = SOLRANEX.DBHelper.LoginTrialsDBHelper.GetLoginTrialByUserId(UserProfile.UserId);

            if (loginTrial != null && loginTrial.TrialCount >= loginTrialsCounts)
            {
                if (responseParameter.Status == 2)
                {
                    throw new SOLRANEXBusinessException(UserModuleConstants.BlockedAccount);
                }
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Expiry days are copied to the response only when the setting is present and parses
            // as a long; otherwise the response keeps its default value.
            var userPasswordExpiryDayValue = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.UserPasswordExpiryDay);

            if (!String.IsNullOrWhiteSpace(userPasswordExpiryDayValue))
            {
                long userPasswordExpiryDay;

                if (long.TryParse(userPasswordExpiryDayValue, out userPasswordExpiryDay))
                {
                    responseParameter.UserPasswordExpiryDay = userPasswordExpiryDay;
                }
            }

            // Fetched before the code check but used only in the failure branch, where a null
            // record is treated as blocked.
            var loginTrial = SOLRANEX.DBHelper.LoginTrialsDBHelper.GetLoginTrialByUserId(UserProfile.UserId);

            // The success path runs when the helper returns true for this user, code and current
            // time, or when the request says no OTP is involved. Because || evaluates left to
            // right, the helper is still called when HaveOTP is false, but then its result does
            // not decide the outcome.
            if (SOLRANEX.DBHelper.LoginVerificationsDBHelper.CheckIfLoginVerfictinCodeExpired(UserProfile.UserId
                                                                                        , requestParameter.VerificationCode
                                                                                        , DateTime.Now) || !requestParameter.HaveOTP)
            {
                responseParameter.Profile = UserProfile;
                responseParameter.UserRole = SOLRANEX.DBHelper.UserProfileDBHelper.GetUserRole(UserProfile.UserId);
                responseParameter.PasswordChangedDate = WebMatrix.WebData.WebSecurity.GetPasswordChangedDate(UserProfile.UserName);

                // These four merchant-node roles take their merchant reference and name from the
                // MerchantRefId on the profile.
                if (responseParameter.UserRole == UserModuleConstants.UserRoleMerchant.ToString()
                    || responseParameter.UserRole == UserModuleConstants.UserRoleMWServerAdminMerchantNode.ToString()
                    || responseParameter.UserRole == UserModuleConstants.UserRoleMWServerReportsMerchantNode.ToString()
                    || responseParameter.UserRole == UserModuleConstants.UserRoleMWServerSellerAdminMerchantNode.ToString()
                    )
                {
                    int merchantId;
                    // MerchantRefId goes through ToString and int.TryParse, so a value that is not
                    // a valid int skips the lookup and leaves MerchantRefID and MerchantName
                    // unset.
                    if (int.TryParse(UserProfile.MerchantRefId.ToString(), out merchantId))
                    {
                        var merchant = MerchantDBHelper.GetMerchant((long)merchantId, false);
                        if (merchant != null)
                        {
                            responseParameter.MerchantRefID = merchant.MerchantRefId;
                            responseParameter.MerchantName = merchant.MerchantName;
                        }
                    }
                }
                else if (responseParameter.UserRole == UserModuleConstants.UserRoleBranch.ToString())
                {
                    // Branch users reach their merchant through their branch; the id is read with
                    // .Value, so a profile with this role must carry a MerchantBranchId.
                    long? merchantBranchId = UserProfile.MerchantBranchId;

                    SearchMerchantBranch merchantBranch = MerchantBranchDBHelper.GetMerchantBranch(merchantBranchId.Value);
                    if (merchantBranch != null)
                    {
                        // The search result is cast to MerchantBranch to read MerchantRefId, which
                        // requires the returned object to be a MerchantBranch.
                        responseParameter.MerchantRefID = ((MerchantBranch)merchantBranch).MerchantRefId;
                        responseParameter.MerchantName = merchantBranch.MerchantName;
                    }
                }
                else if (responseParameter.UserRole == UserModuleConstants.UserRoleBankAdmin.ToString())
                {
                    //for last month reports
                    var sysPrefrence = new SysPrefrenceModule.FetchSysPrefrence { AllowAnonymous = true }.ExecuteOperation(new Common.Message.SysPrefrencesMessages.FetchSysPrefrenceReq
                    {
                        BankId = UserProfile.BankId
                    });

                    // Bank admins get their stored preference date range reset on each login, to
                    // run from one month ago until now, and the preference is then saved. Nothing
                    // changes if the fetch is not Successful or returns no preference, and the
                    // save result is not checked.
                    if (sysPrefrence.Success == Framework.Definitions.SuccessEnum.Successful && sysPrefrence.Prefrence != null)
                    {
                        sysPrefrence.Prefrence.DateFrom = DateTime.Now.AddMonths(-1);
                        sysPrefrence.Prefrence.DateTo = DateTime.Now;

                        new SysPrefrenceModule.SaveSysPrefrence { AllowAnonymous = true }.ExecuteOperation(new Common.Message.SysPrefrencesMessages.SaveSysPrefrenceReq
                        {
                            SystemPrefrence = sysPrefrence.Prefrence
                        });
                    }
                }

                // The full menu for the role is loaded here; every block below only removes or
                // renames entries in this list, so they must run after it.
                responseParameter.UserMenu = MenuDBHelper.GetUserMenu(responseParameter.UserRole);

                // These are the same four roles as above, and here the menu is cut down to the
                // merchant's type. merchantRes is used directly, so a merchant record must exist
                // for the profile's MerchantRefId.
                if (responseParameter.UserRole == UserModuleConstants.UserRoleMerchant.ToString()
                      || responseParameter.UserRole == UserModuleConstants.UserRoleMWServerAdminMerchantNode.ToString()
                      || responseParameter.UserRole == UserModuleConstants.UserRoleMWServerReportsMerchantNode.ToString()
                    || responseParameter.UserRole == UserModuleConstants.UserRoleMWServerSellerAdminMerchantNode.ToString()
                    )
                {
                    var merchantRes = MerchantDBHelper.GetMerchant(Convert.ToInt64(UserProfile.MerchantRefId), false);

                    responseParameter.ChildMerchantIds = MerchantDBHelper.GetChildMerchantIds(Convert.ToInt32(UserProfile.MerchantRefId));

                    // A merchant with no AggregatorAccountId loses the account summary entry,
                    // matched on controller, action and title together.
                    if (!merchantRes.AggregatorAccountId.HasValue)
                    {
                        var menuAccountSummary = responseParameter.UserMenu.FirstOrDefault(p => p.Controller.Equals(MerchantModuleConstants.MerchantControllerName)
                            && p.Action.Equals(MerchantModuleConstants.MerchantAccountSummaryActionName)
                            && p.Title.Equals(MerchantModuleConstants.MerchantAccountSummaryMenuTitle));

                        if (menuAccountSummary != null)
                        {
                            responseParameter.UserMenu.Remove(menuAccountSummary);
                        }
                    }

                    // Aggregators lose the terminal-list, inventory, SIM card and paper-roll
                    // entries. Non-aggregators lose merchant, branch, terminal, template,
                    // user-management, inventory, approval-pipeline and aggregator-settlement
                    // entries instead.
                    if (merchantRes.IsAggregator)
                    {
                        //get child merchants
                        responseParameter.ChildMerchantAggregatorIds = MerchantDBHelper.GetChildMerchantAggregatorIds(Convert.ToInt32(UserProfile.MerchantRefId));

                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.MerchantControllerName, MerchantModuleConstants.TerminalListMenuActionName, MerchantModuleConstants.TerminalListMenuTitle);
                        // Entries passed with empty controller and action match only menu items
                        // whose Controller and Action are empty strings.
                        RemoveSpecificMenuItem(responseParameter, String.Empty, String.Empty, MerchantModuleConstants.InventoryTerminalManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubInventoryManagementControllerName, MerchantModuleConstants.SubInventoryManagementActionName, MerchantModuleConstants.SubInventoryManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubSimCardManagementControllerName, MerchantModuleConstants.SubSimCardManagementActionName, MerchantModuleConstants.SubSimCardManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubPaperRollManagementControllerName, MerchantModuleConstants.SubPaperRollManagementActionName, MerchantModuleConstants.SubPaperRollManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubPaperRollManagementControllerName, MerchantModuleConstants.SubPaperRollManagementActionName, MerchantModuleConstants.SubPaperRollManagementMenuTitle);
                    }
                    else
                    {
                        RemoveSpecificMenuItem(responseParameter, string.Empty, string.Empty, MerchantModuleConstants.MerchantManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubMerchantManagementControllerName, MerchantModuleConstants.SubMerchantManagementActionName, MerchantModuleConstants.SubMerchantManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubBranchManagementControllerName, MerchantModuleConstants.SubBranchManagementActionName, MerchantModuleConstants.SubBranchManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, string.Empty, string.Empty, MerchantModuleConstants.TerminalMainMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubTerminalManagementControllerName, MerchantModuleConstants.SubTerminalManagementActionName, MerchantModuleConstants.SubTerminalManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubTerminalTemplateManagementControllerName, MerchantModuleConstants.SubTerminalTemplateManagementActionName, MerchantModuleConstants.SubTerminalTemplateManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.UserManagementControllerName, MerchantModuleConstants.UserManagementActionName, MerchantModuleConstants.UserManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, string.Empty, string.Empty, MerchantModuleConstants.InventoryTerminalManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubInventoryManagementControllerName, MerchantModuleConstants.SubInventoryManagementActionName, MerchantModuleConstants.SubInventoryManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubSimCardManagementControllerName, MerchantModuleConstants.SubSimCardManagementActionName, MerchantModuleConstants.SubSimCardManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubPaperRollManagementControllerName, MerchantModuleConstants.SubPaperRollManagementActionName, MerchantModuleConstants.SubPaperRollManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubPaperRollManagementControllerName, MerchantModuleConstants.SubPaperRollManagementActionName, MerchantModuleConstants.SubPaperRollManagementMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.ApprovalPipelineControllerName, MerchantModuleConstants.ApprovalPipelineActionName, MerchantModuleConstants.ApprovalPipelineMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.AggregatorAMSTransactionsControllerName, MerchantModuleConstants.AggregatorAMSTransactionsActionName, MerchantModuleConstants.AggregatorSettlementReportMenuTitle);
                    }

                    // A null BankId is looked up as bank 0; when no configuration is cached, both
                    // flags below are false and the value-added entry is removed.
                    var bankConfig = CacheManager.Instance.GetBankConfiguration(merchantRes.BankId ?? 0);
                    var isEcomAndInvoiceCloud = (bankConfig != null) && bankConfig.IsEcommerce && merchantRes.IsInvoiceCloud && merchantRes.IsPayLink;

                    bool isMvisaAndWallet = ((bankConfig != null) && bankConfig.IsDigQR && ((merchantRes.mVisaAccountId != null && merchantRes.mVisaAccountId > 0)
                        || ((merchantRes.WalletAccountId != null && merchantRes.WalletAccountId > 0))));

                    // The value-added entry stays if either flag holds. Example: a DigQR bank and
                    // a merchant with WalletAccountId 5 keeps it. A merchant with mVisaAccountId
                    // null, WalletAccountId 0 and not both InvoiceCloud and PayLink on an
                    // ecommerce bank loses it.
                    if (!isEcomAndInvoiceCloud && !isMvisaAndWallet)
                    {
                        var menu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller.Equals(MerchantModuleConstants.MerchantControllerName)
                   && p.Action.Equals(MerchantModuleConstants.MerchantValueAddedActionName)
                   && p.Title.Equals(MerchantModuleConstants.MerchantValueAddedMenuTitle));

                        if (menu != null)
                        {
                            responseParameter.UserMenu.Remove(menu);
                        }
                    }

                }
                else if (responseParameter.UserRole == UserModuleConstants.UserRoleTerminal.ToString())
                {
                    // A profile without TerminalNodeId looks up terminal id 0 through
                    // GetValueOrDefault; the returned terminal is used directly, so it must exist.
                    var terminal = TerminalDBHelper.GetTerminal(UserProfile.TerminalNodeId.GetValueOrDefault());

                    // && binds tighter than ||, so the code-tag entry is removed when the terminal
                    // is neither mVisa nor Tahweel, or when its type is not mVisaTerminal.
                    // Example: an mVisaTerminal-type terminal with IsMVisa true keeps it, while a
                    // terminal of any other type loses it whatever its flags.
                    if (terminal.IsMVisa == false && terminal.IsTahweel == false || terminal.TerminalTypeId != (int)TerminalTypeEnum.mVisaTerminal)
                    {
                        var codeTagMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == MwServerConstants.CodeTag && p.Action == MwServerConstants.Index && p.Area == MwServerConstants.CodeTagManagement);

                        if (codeTagMenu != null)
                        {
                            responseParameter.UserMenu.Remove(codeTagMenu);
                        }
                    }

                }
                else if (responseParameter.UserRole == UserModuleConstants.UserRoleMWServerAdmin.ToString())
                {
                    // Only in the LIVE environment is the fees-management entry with no MenuId
                    // retitled for MW server admins; the acquirer-admin branch below retitles it
                    // in every environment.
                    if (SOLRANEX_App_GlobalResources.EnvironmentName == EnvironmentName.LIVE.ToString())
                    {
                        var feesManagementMenu = responseParameter.UserMenu.FirstOrDefault(s => s.Title == MwServerConstants.FeesManagement && !s.MenuId.HasValue);

                        if (feesManagementMenu != null)
                        {
                            feesManagementMenu.Title = MwServerConstants.UPGFeesManagement;
                        }
                    }
                }
                else if (responseParameter.UserRole == UserModuleConstants.UserRoleMWServerAcquirerAdmin.ToString())
                {
                    //acquirer Fees Management
                    var feesManagementMenu = responseParameter.UserMenu.FirstOrDefault(s => s.Title == MwServerConstants.FeesManagement && !s.MenuId.HasValue);

                    if (feesManagementMenu != null)
                    {
                        feesManagementMenu.Title = MwServerConstants.AcquirerFeesManagement;
                    }
                }

                //rename billing report
                if (SOLRANEX_App_GlobalResources.EnvironmentName == EnvironmentName.LIVE.ToString())
                {
                    // This rename applies to every role, but only in LIVE, and only to the first
                    // billing-report entry whose MenuId has no value.
                    var billingReport = responseParameter.UserMenu.FirstOrDefault(s => s.Title == MwServerConstants.BillingReport && !s.MenuId.HasValue);

                    if (billingReport != null)
                    {
                        billingReport.Title = MwServerConstants.UPGBillingReport;
                    }
                }

                // The logo uses the profile's BankId, with null becoming 0 through
                // Convert.ToInt64, and the MerchantRefID set above, which stays unset for roles
                // that did not fill it.
                responseParameter.Logo = GetUserLogo(responseParameter.UserRole, Convert.ToInt64(UserProfile.BankId), responseParameter.MerchantRefID);

                // A fresh GUID string for each successful login is both stored with the profile's
                // login data and returned, so the stored and returned session IDs match.
                var sessionId = Guid.NewGuid().ToString();

                UserProfileDBHelper.SaveUserProfileLoginData(UserProfile.UserId, sessionId, true, null, false);

                responseParameter.SessionId = sessionId;

                // Success is set last, so an exception thrown anywhere earlier in this branch
                // leaves it unset.
                responseParameter.Success = Framework.Definitions.SuccessEnum.Successful;
            }
            else
            {
                // Every path in this branch ends in an exception: blocked, expired or dormant
                // where one applies, otherwise VerifyCode at the end.
                if (loginTrial != null)
                {
                    // This check uses the stored count before the current attempt is counted, so a
                    // user already at the limit is refused without any further update.
                    if (loginTrial.TrialCount >= loginTrialsCounts)
                    {
                        responseParameter.Status = 2;
                        throw new SOLRANEXBusinessException(UserModuleConstants.BlockedAccount);
                    }

                    // Expiry and dormancy here come from the profile's dates, unlike the stored
                    // Status codes tested in BeforeExecute.
                    if (UserProfile.ExpirationDate.HasValue
                    && UserProfile.ExpirationDate.Value < DateTime.Now)
                    {
                        responseParameter.Status = 4;
                        throw new SOLRANEXBusinessException(UserModuleConstants.ExpiredAccount);
                    }

                    var daysBetweenLastActiveLoginDateAndNow = Convert.ToInt32(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.UsersNotLoginForPastDays));
                    // Dormancy example: with 90 configured days and a LastActivityDate 100 days
                    // ago, that date is earlier than now minus 90 days, so Status 3 is returned. A
                    // missing LastActivityDate never counts as dormant.
                    if (UserProfile.LastActivityDate.HasValue && UserProfile.LastActivityDate.Value < DateTime.Now.AddDays(-daysBetweenLastActiveLoginDateAndNow))
                    {
                        responseParameter.Status = 3;
                        throw new SOLRANEXBusinessException(UserModuleConstants.DormantAccount);
                    }

                    // Attempts are counted only for profiles with Status 0; other statuses go
                    // straight to the VerifyCode error without touching the counter.
                    if (UserProfile.Status == 0)
                    {
                        // The minutes since the last recorded attempt decide whether this failure
                        // extends the current run or starts a new one.
                        var diff = DateTime.Now.Subtract(loginTrial.LastLoginDate).TotalMinutes;

                        // Example with a 15-minute window and a limit of 3: a failure 10 minutes
                        // after one that left the count at 2 raises it to 3, sets Status 2 and
                        // persists the block. A failure 20 minutes later instead resets the count
                        // to 1.
                        if (diff < Convert.ToInt32(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.TimeToVaildateUser)))
                        {
                            loginTrial.TrialCount += 1;
                            loginTrial.LastLoginDate = DateTime.Now;
                            SOLRANEX.DBHelper.LoginTrialsDBHelper.SaveLoginTrial(loginTrial);

                            if (loginTrial.TrialCount >= loginTrialsCounts)
                            {
                                UserProfile.Status = 2;

                                SOLRANEX.DBHelper.LoginTrialsDBHelper.SaveLoginTrial(loginTrial);

                                responseParameter.Status = 2;

                                // The profile is saved with Status 2, so BeforeExecute rejects
                                // later logins as blocked before any code is checked.
                                SOLRANEX.DBHelper.UserProfileDBHelper.SaveUserProfile(UserProfile);

                                throw new SOLRANEXBusinessException(UserModuleConstants.BlockedAccount);
                            }
                        }
                        else
                        {
                            // Outside the window, the run restarts at 1 rather than adding to the
                            // old count.
                            loginTrial.TrialCount = 1;
                            loginTrial.LastLoginDate = DateTime.Now;
                            SOLRANEX.DBHelper.LoginTrialsDBHelper.SaveLoginTrial(loginTrial);
                        }
                    }
                }
                else
                {
                    // A user with no LoginTrials record is treated as blocked when the code fails,
                    // and no record is created here.
                    responseParameter.Status = 2;
                    throw new SOLRANEXBusinessException(UserModuleConstants.BlockedAccount);
                }

                throw new SOLRANEXBusinessException(UserModuleConstants.VerifyCode);
            }
        }

        /// <summary>
        /// Removes at most the first item whose Controller, Action and Title all equal the given
        /// strings, compared ordinally and case-sensitively; if nothing matches, the menu is left
        /// unchanged.
        /// </summary>
        private static void RemoveSpecificMenuItem(R responseParameter, string controllerName, string actionName, string menuTitle)
        {
            var menu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller.Equals(controllerName)
            && p.Action.Equals(actionName)
            && p.Title.Equals(menuTitle));

            if (menu != null)
            {
                responseParameter.UserMenu.Remove(menu);
            }
        }

        private bool ValidateUser(string userName, string password)
        {
            // The cast requires the configured membership provider to be a
            // SimpleMembershipProvider.
            SimpleMembershipProvider membership = (SimpleMembershipProvider)System.Web.Security.Membership.Provider;

            return membership.ValidateUser(userName, password);

        }

        /// <summary>
        /// Returns a data URI built from stored logo bytes; for example, bytes 1, 2, 3 give
        /// data:image/gif;base64,AQID. Bank and terminal roles use the profile's bank. Merchant
        /// roles use the merchant's own logo, then the logo of the merchant's bank, and fall back
        /// to the profile's bank when no merchant is found. Roles in none of the lists, such as
        /// MWServerAdminMerchantNode, get null.
        /// </summary>
        private string GetUserLogo(string userRole, long bankId, int merchantRefID)
        {

            string logo = null;
            // Fetched once for all branches; the null-conditional reads below yield no logo when
            // no bank is found.
            var bank = BankDBHelper.GetBank(bankId);

            if (BankRoles().Contains(userRole))
            {

                var image = bank?.Logo;
                if (image != null)
                {
                    logo = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(image));
                }

            }
            else if (MerchantRoles().Contains(userRole))
            {

                var merchant = MerchantDBHelper.GetMerchant(merchantRefID, false);

                if (merchant != null)
                {
                    if (merchant.Logo != null)
                    {
                        logo = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(merchant.Logo));
                    }
                    else
                    {
                        // The fallback bank is the merchant's own, which may differ from the bank
                        // on the user profile; a null merchant BankId becomes 0.
                        Bank bankImage = BankDBHelper.GetBank(Convert.ToInt64(merchant.BankId));

                        if (bankImage != null && bankImage.Logo != null)
                        {
                            logo = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(bankImage.Logo));
                        }
                    }
                }
                else
                {
                    var image = bank?.Logo;
                    if (image != null)
                    {
                        logo = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(image));
                    }
                }

            }
            else if (TerminalRoles().Contains(userRole))
            {

                var image = bank?.Logo;
                if (image != null)
                {
                    logo = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(image));
                }
            }

            return logo;
        }

        /// <summary>
        /// The role lists are rebuilt on every call, and membership is an exact string match
        /// against the user's role name.
        /// </summary>
        private List<string> BankRoles()
        {
            var userRole = new List<string>();

            userRole.Add(UserModuleConstants.UserRoleBankDataEntry.ToString());
            userRole.Add(UserModuleConstants.UserRoleTerminalAdmin.ToString());
            userRole.Add(UserModuleConstants.UserRoleRegistrar.ToString());
            userRole.Add(UserModuleConstants.UserRoleCertifier.ToString());
            userRole.Add(UserModuleConstants.UserRoleCertifierAbEntities.ToString());
            userRole.Add(UserModuleConstants.UserRoleBankAdmin.ToString());
            userRole.Add(UserModuleConstants.UserRoleMWServerAcquirerAdmin.ToString());
            userRole.Add(UserModuleConstants.UserRoleMWServerReports.ToString());

            return userRole;
        }

        private List<string> MerchantRoles()
        {
            var userRole = new List<string>();

            userRole.Add(UserModuleConstants.UserRoleMerchant.ToString());
            userRole.Add(UserModuleConstants.UserRoleMWServerSellerAdminMerchantNode.ToString());
            userRole.Add(UserModuleConstants.UserRoleBranch.ToString());

            return userRole;
        }

        /// <summary>
        /// Only the Terminal role reaches the bank-logo branch through this list.
        /// </summary>
        private List<string> TerminalRoles()
        {
            var userRole = new List<string>();

            userRole.Add(UserModuleConstants.UserRoleTerminal.ToString());

            return userRole;
        }
    }
}
