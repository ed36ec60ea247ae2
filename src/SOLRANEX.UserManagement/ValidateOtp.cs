/*
 * Handles the code-check step of a login: it confirms the user name and password, then either
 * accepts the one-time code and builds the full signed-in response, or counts the failed attempt
 * and may block the account. ValidateRequest loads the UserProfile property, and BeforeExecute and
 * Execute read it afterwards, so they rely on being called in that order. BeforeExecute rejects
 * bad credentials and accounts already marked blocked, expired or dormant. Execute then either
 * fills the response with role, a menu trimmed by role and environment, logo, currency decimals, a
 * new session id and an audit id, or updates the login-trial record and throws.
 * RemoveSpecificMenuItem and the private role lists support the menu trimming and logo choice.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.UserMessages;
using Framework.Core;
using Framework.Definitions.Transform;
using Framework.Manager;
using SOLRANEX.DBHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using WebMatrix.WebData;
using Common.Message.SysPrefrencesMessages;
using Common.Constants.Resources;

namespace SOLRANEX.UserManagement
{
    /// <summary>
    /// The type parameters let callers use request and response types derived from ValidateOtpReq
    /// and ValidateOtpRes, and the new() constraints let them be created without arguments.
    /// </summary>
    public class ValidateOtp<T, R> : TransformOperationBase<T, R> where T : ValidateOtpReq, new()
                                                             where R : ValidateOtpRes, new()
    {
        /// <summary>
        /// Read once, when the instance is created. Convert.ToInt32 turns a null value into 0, so a
        /// missing parameter makes any non-negative trial count reach the limit, and a non-numeric
        /// value throws FormatException here, before any request is handled.
        /// </summary>
        private int loginTrialsCounts = Convert.ToInt32(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.LoginTrialsNumber));
        protected override bool IgnoreCheckMaintenanceMode => true;

        #region ITransformOperation Members

        /// <summary>
        /// The user has no session until Execute succeeds and issues one, so this operation accepts
        /// anonymous callers.
        /// </summary>
        public override bool AllowAnonymous => true;

        #endregion

        #region ITransformOperation Members

        /// <summary>
        /// Set in ValidateRequest from the user name and then shared by BeforeExecute and Execute.
        /// Both later steps use it without a null check, so they rely on the user name having a
        /// profile.
        /// </summary>
        public UserProfile UserProfile { get; set; }

        #endregion

        #region SOLRANEXOperation Members

        /// <summary>
        /// A code is required only when HaveOTP is true. With HaveOTP false an empty code passes
        /// here, and Execute later takes its success path without using the code.
        /// </summary>
        protected override void ValidateRequest(T requestParameter)
        {
                    
            if (string.IsNullOrWhiteSpace(requestParameter.VerificationCode) && requestParameter.HaveOTP)
            {
                throw new SOLRANEXSystemException(UserModuleConstants.SetVerificationCode);
            }

            // The profile is loaded here rather than in each later step, so BeforeExecute and
            // Execute work on the same object.
            UserProfile = UserProfileDBHelper.GetUserProfileByUserName(requestParameter.UserName);
        }

        /// <summary>
        /// Credentials are checked before account status, so a wrong password gets the same message
        /// whatever state the account is in.
        /// </summary>
        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            if (!ValidateUser(requestParameter.UserName, requestParameter.Password))
            {
                // Profile is cleared before the throw, so no profile data is sent with a failed
                // credential check.
                responseParameter.Profile = null;

                throw new SOLRANEXBusinessException(UserModuleConstants.InvalidUserNameOrPasswordWhenLogin);
            }
            
            // For each rejected status, the same status is written to the response before the
            // matching exception is thrown. Other status values fall through to the trial check
            // below.
            if (UserProfile.Status == (int)Common.Constants.UserStatus.Blocked)
            {
                responseParameter.Status = (byte)Common.Constants.UserStatus.Blocked;
                throw new SOLRANEXBusinessException(UserModuleConstants.BlockedAccount);
            }
            else if(UserProfile.Status == (int)Common.Constants.UserStatus.ExpiredAccount)
            {
                responseParameter.Status = (byte)Common.Constants.UserStatus.ExpiredAccount;
                throw new SOLRANEXBusinessException(UserModuleConstants.ExpiredAccount);
            }
            else if (UserProfile.Status == (int)Common.Constants.UserStatus.DromantAccount)
            {
                responseParameter.Status = (byte)Common.Constants.UserStatus.DromantAccount;
                throw new SOLRANEXBusinessException(UserModuleConstants.DormantAccount);
            }

            // Throws only when the stored trial count has reached loginTrialsCounts and the
            // response Status already equals Blocked. A user with no trial record passes this
            // step.
            LoginTrial loginTrial = LoginTrialsDBHelper.GetLoginTrialByUserId(UserProfile.UserId);
            if (loginTrial != null)
            {
                if (loginTrial.TrialCount >= loginTrialsCounts)
                {
                    if (responseParameter.Status == (byte)Common.Constants.UserStatus.Blocked)
                    {
                        throw new SOLRANEXBusinessException(UserModuleConstants.BlockedAccount);
                    }
                }
            }
        }

        /// <summary>
        /// Two outcomes: a success path that fills the response, and a failure path that ends in a
        /// throw on every route.
        /// </summary>
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Set only when the parameter holds a value that parses as a long. Otherwise
            // UserPasswordExpiryDay keeps its default value.
            var passwordExpiredDay = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.UserPasswordExpiryDay);
            if (!string.IsNullOrWhiteSpace(passwordExpiredDay))
            {
                if (long.TryParse(passwordExpiredDay, out long longUserPasswordExpiredDay))
                {
                    responseParameter.UserPasswordExpiryDay = longUserPasswordExpiredDay;
                }
            }

            // Loaded before the branch, but only the failure branch uses it.
            var loginTrial = LoginTrialsDBHelper.GetLoginTrialByUserId(UserProfile.UserId);
            // The helper runs first, even when HaveOTP is false or the code is empty. The success
            // path runs when the helper returns true for this user, code and current time, or when
            // HaveOTP is false.
            if (LoginVerificationsDBHelper.CheckIfLoginVerfictinCodeExpired(UserProfile.UserId, requestParameter.VerificationCode, DateTime.Now) || !requestParameter.HaveOTP)
            {
                responseParameter.Profile = UserProfile;

                responseParameter.UserRole = UserProfileDBHelper.GetUserRole(UserProfile.UserId);
                responseParameter.PasswordChangedDate = WebSecurity.GetPasswordChangedDate(UserProfile.UserName);
                responseParameter.MaxNumberOfExportRecords = Convert.ToInt32(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MaxNumberOfExportRecords));
                
                // Merchant-side roles take the merchant's id and names from the merchant record.
                // Branch users below take them from the branch, which supplies no Arabic name.
                // When the record is missing, MerchantRefID keeps its default, and GetUserLogo
                // later receives that value.
                if (responseParameter.UserRole == Common.Constants.SystemUserType.POSUser.ToString() ||
                    responseParameter.UserRole == Common.Constants.SystemUserType.SubMerchantUser.ToString() ||
                    responseParameter.UserRole == Common.Constants.SystemUserType.APIUser.ToString() ||
                    responseParameter.UserRole == Common.Constants.SystemUserType.VirtualIdentificationUser.ToString())
                {
                    var merchant = MerchantDBHelper.GetMerchant(Convert.ToInt64(UserProfile.MerchantRefId));
                    if(merchant != null)
                    {
                        responseParameter.MerchantRefID = merchant.MerchantRefId;
                        responseParameter.MerchantName = merchant.MerchantName;
                        responseParameter.MerchantNameAr = merchant.MerchantNameAr;
                    }
                }
                else if (responseParameter.UserRole == Common.Constants.SystemUserType.MerchantBranchUser.ToString())
                {
                    var merchantBranch = MerchantBranchDBHelper.GetMerchantBranch(Convert.ToInt64(UserProfile.MerchantBranchId));
                    if (merchantBranch != null)
                    {
                        responseParameter.MerchantRefID = merchantBranch.MerchantRefId;
                        responseParameter.MerchantName = merchantBranch.MerchantName;
                    }
                }
                else if (responseParameter.UserRole == Common.Constants.SystemUserType.BankUser.ToString())
                {
                    // For bank users, this fetches the bank's stored preference, sets its date
                    // range to the month ending now and saves it. For example, a login at time t
                    // stores DateFrom as t minus one month and DateTo as t. The result of the save
                    // is not checked.
                    var query = new SysPrefrenceModule.FetchSysPrefrence() { AllowAnonymous = true };
                    var response = query.ExecuteOperation(new FetchSysPrefrenceReq() { BankId = UserProfile.BankId });

                    if (response.Success == Framework.Definitions.SuccessEnum.Success && response.Prefrence != null)
                    {
                        response.Prefrence.DateFrom = DateTime.Now.AddMonths(-1);
                        response.Prefrence.DateTo = DateTime.Now;
                        SysPrefrenceModule.SaveSysPrefrence saveSys = new SysPrefrenceModule.SaveSysPrefrence() { AllowAnonymous = true };
                        saveSys.ExecuteOperation(new SaveSysPrefrenceReq() { SystemPrefrence = response.Prefrence });
                    }
                }
                // Every later step in this branch edits this list in place: it removes entries or
                // renames titles. It does not add any.
                responseParameter.UserMenu = MenuDBHelper.GetUserMenu(responseParameter.UserRole);
                if (responseParameter.UserRole == Common.Constants.SystemUserType.POSUser.ToString() ||
                    responseParameter.UserRole == Common.Constants.SystemUserType.APIUser.ToString() ||
                     responseParameter.UserRole == Common.Constants.SystemUserType.VirtualIdentificationUser.ToString() ||
                    responseParameter.UserRole == Common.Constants.SystemUserType.SubMerchantUser.ToString())
                {
                    var merchant = MerchantDBHelper.GetMerchant(Convert.ToInt64(UserProfile.MerchantRefId));
                    // The child ids come back as one comma-separated string. For example, "12,15"
                    // splits into 2 parts, so IsParent is true. "12" gives 1 part, and an empty or
                    // blank string gives false.
                    var merchantIds = MerchantDBHelper.GetChildMerchantIds(Convert.ToInt32(UserProfile.MerchantRefId));

                    responseParameter.IsParent = !string.IsNullOrWhiteSpace(merchantIds) && merchantIds.Split(',').Length > 1;

                    // A merchant with no aggregator account loses the account summary entry. The
                    // entry is found by exact controller, action and title.
                    if (merchant.AggregatorAccountId == null)
                    {

                        var merchantAccountSummaryMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller.Equals(MerchantModuleConstants.MerchantControllerName) &&
                                                                                p.Action.Equals(MerchantModuleConstants.MerchantAccountSummaryActionName) && p.Title.Equals(MerchantModuleConstants.MerchantAccountSummaryMenuTitle));
                        if (merchantAccountSummaryMenu != null)
                        {
                            responseParameter.UserMenu.Remove(merchantAccountSummaryMenu);
                        }
                    }

                    // Aggregators lose the terminal and inventory entries. Other merchants lose a
                    // larger set: merchant, branch, terminal, user, inventory, approval-pipeline
                    // and aggregator-report entries.
                    if (merchant.IsAggregator)
                    {
                        responseParameter.IsAggregator = merchant.IsAggregator;
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.MerchantControllerName, MerchantModuleConstants.TerminalListMenuActionName, MerchantModuleConstants.TerminalListMenuTitle);
                        RemoveSpecificMenuItem(responseParameter, string.Empty, string.Empty, MerchantModuleConstants.InventoryTerminalManagementMenuTitle);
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

                    // Check for bulk R2P login
                    responseParameter.IsBulkR2P = merchant.IsR2PBulk;

                    if (!merchant.IsR2PBulk || !merchant.IsTahweel)
                    {
                        responseParameter.IsBulkR2P = false;
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubMerchantManagementControllerName, MerchantModuleConstants.BulkR2PMasterSearchActionName, MerchantModuleConstants.BulkR2PMasterSearchMenuTitle);
                    }

                    if (!merchant.IsTahweel)
                    {
                        RemoveSpecificMenuItem(responseParameter, MerchantModuleConstants.SubMerchantManagementControllerName, MerchantModuleConstants.SendR2PActionName, MerchantModuleConstants.SendR2PMenuTitle);

                    }

                    // A merchant without a BankId looks up bank configuration 0. A null result
                    // makes both checks below false.
                    var bankConfig = Framework.Manager.CacheManager.Instance.GetBankConfiguration(merchant.BankId ?? default(long));
                    bool valueAdded = false;
                    // The value-added entry stays when either check passes. The first needs a bank
                    // with IsEcommerce and a merchant with both IsInvoiceCloud and IsPayLink. The
                    // second needs a bank with IsDigQR and a merchant with either account id above
                    // 0. If both fail, for example with no bank configuration, the entry is
                    // removed.
                    valueAdded = bankConfig != null && bankConfig.IsEcommerce && merchant.IsInvoiceCloud && merchant.IsPayLink;
                    var isQrFeatureEligible = bankConfig != null && bankConfig.IsDigQR &&
                                                (merchant.mVisaAccountId > 0 ||
                                                merchant.WalletAccountId > 0);
                    if (!valueAdded && !isQrFeatureEligible)
                    {
                        // Disable Value added if config not enabled
                        var merchantValueAddedMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller.Equals(MerchantModuleConstants.MerchantControllerName) &&
                                                                               p.Action.Equals(MerchantModuleConstants.MerchantValueAddedActionName) && p.Title.Equals(MerchantModuleConstants.MerchantValueAddedMenuTitle));
                        if (merchantValueAddedMenu != null)
                        {
                            responseParameter.UserMenu.Remove(merchantValueAddedMenu);
                        }
                    }
                }
                else if (responseParameter.UserRole == Common.Constants.SystemUserType.CashierUser.ToString())
                {
                    // A cashier without a TerminalNodeId looks up terminal 0. The server entry is
                    // kept only for virtual terminals with either the IsMVisa or the IsTahweel
                    // flag set.
                    var terminal = TerminalDBHelper.GetTerminal(UserProfile.TerminalNodeId ?? default(int));
                    if ((terminal.IsMVisa || terminal.IsTahweel) && terminal.TerminalTypeId == (long)Common.Constants.TerminalTypeEnum.VirtualTerminal)
                    {
                        // Do Nothing.
                    }
                    else
                    {
                        // Remove MWSERVER
                        var mwServerMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == MwServerConstants.CodeTag && p.Action == MwServerConstants.Index
                                 && p.Area == MwServerConstants.CodeTagManagement);
                        if (mwServerMenu != null)
                        {
                            responseParameter.UserMenu.Remove(mwServerMenu);
                        }
                    }

                    // Remove Terminal ValueAdded
                    if (terminal.TerminalTypeId != (long)Common.Constants.TerminalTypeEnum.VirtualTerminal || 
                        !SOLRANEX_App_GlobalResources.EnvironmentName.Equals(EnvironmentName.UPGTest.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        RemoveSpecificMenuItem(responseParameter, TerminalModuleConstants.Cashier, TerminalModuleConstants.ValueAddedActionName, TerminalModuleConstants.ValueAddedMenuTitle);
                    }
                    else if (terminal.TerminalTypeId == (long)Common.Constants.TerminalTypeEnum.VirtualTerminal && SOLRANEX_App_GlobalResources.EnvironmentName.Equals(EnvironmentName.UPGTest.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Only the first terminal-merchant row that is both primary and IsPayLink
                        // matters. Having no such row removes the entry, just as the branch above
                        // does.
                        var terminalMerchantDetails = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(terminal.NodeId);
                        var primaryMerchant = terminalMerchantDetails.FirstOrDefault(x => x.IsPrimary && x.IsPayLink);
                        if(primaryMerchant == null)
                        {
                            RemoveSpecificMenuItem(responseParameter, TerminalModuleConstants.Cashier, TerminalModuleConstants.ValueAddedActionName, TerminalModuleConstants.ValueAddedMenuTitle);
                        }
                    }
                }
                else if(responseParameter.UserRole == Common.Constants.SystemUserType.ServiceProviderAccountAdmin.ToString())
                {
                    // For this role, the bulk terminal and bulk merchant entries are removed in
                    // every environment. The same local variable is reused for the second lookup.
                    var bulkTerminalMasterMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == BulkTerminalMasterConstants.ControllerName
                                 && p.Action == BulkTerminalMasterConstants.ActionName);
                    if (bulkTerminalMasterMenu != null)
                    {
                        responseParameter.UserMenu.Remove(bulkTerminalMasterMenu);
                    }

                    bulkTerminalMasterMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == BulkMerchantMasterConstants.ControllerName
                                 && p.Action == BulkMerchantMasterConstants.ActionName);
                    if (bulkTerminalMasterMenu != null)
                    {
                        responseParameter.UserMenu.Remove(bulkTerminalMasterMenu);
                    }

                    // This comparison uses ==, which is case-sensitive, unlike the comparison in
                    // the cashier branch. In Production, the fees entry is renamed and the
                    // installment-bin, refund and survey entries are removed. Elsewhere, the two
                    // log entries are removed instead.
                    if(SOLRANEX_App_GlobalResources.EnvironmentName == EnvironmentName.Production.ToString())
                    {
                        // Only the FeesManagement entry whose MenuId is null is renamed. Entries
                        // with the same title and a MenuId are left unchanged.
                        var upgFeesMenu = responseParameter.UserMenu.FirstOrDefault(s => s.Title == MwServerConstants.FeesManagement && s.MenuId == null);
                        if(upgFeesMenu != null)
                        {
                            upgFeesMenu.Title = MwServerConstants.UPGFeesManagement;
                        }

                        var ibMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == InstallmentBinConstants.InstallmentBinControllerName
                                 && p.Action == InstallmentBinConstants.InstallmentBinActionName);
                        if (ibMenu != null)
                        {
                            responseParameter.UserMenu.Remove(ibMenu);
                        }

                        var btmMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == MomoPayRefundTransactionsConstants.ControllerName
                                 && p.Action == MomoPayRefundTransactionsConstants.ActionName);
                        if (btmMenu != null)
                        {
                            responseParameter.UserMenu.Remove(btmMenu);
                        }

                        // Survey entries are removed in three passes: first by title, then by each
                        // of two controller and action pairs. Each pass removes at most one entry.
                        var surveyMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Title == SurveyConstants.Title);
                        if (surveyMenu != null)
                        {
                            responseParameter.UserMenu.Remove(surveyMenu);
                        }

                        surveyMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == SurveyConstants.ControllerName
                                 && p.Action == SurveyConstants.ActionName);
                        if (surveyMenu != null)
                        {
                            responseParameter.UserMenu.Remove(surveyMenu);
                        }

                        surveyMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == SurveyQuestionConstants.ControllerName
                                 && p.Action == SurveyQuestionConstants.ActionName);
                        if (surveyMenu != null)
                        {
                            responseParameter.UserMenu.Remove(surveyMenu);
                        }
                    }
                    else
                    {
                        var pwmsLogMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == PWMSLogModuleConstants.ControllerName
                                 && p.Action == PWMSLogModuleConstants.ActionName);
                        if (pwmsLogMenu != null)
                        {
                            responseParameter.UserMenu.Remove(pwmsLogMenu);
                        }

                        pwmsLogMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == PWMSLogModuleConstants.ExceptionControllerName
                                 && p.Action == PWMSLogModuleConstants.ActionName);
                        if (pwmsLogMenu != null)
                        {
                            responseParameter.UserMenu.Remove(pwmsLogMenu);
                        }
                    }
                }
                else if (responseParameter.UserRole == Common.Constants.SystemUserType.BankAccountAdmin.ToString())
                {
                    // Bank account admins see the fees entry under a different title than the one
                    // set for service provider admins in Production. This branch renames it in
                    // every environment.
                    var upgFeesMenu = responseParameter.UserMenu.FirstOrDefault(s => s.Title == MwServerConstants.FeesManagement && s.MenuId == null);
                    if(upgFeesMenu != null)
                    {
                        upgFeesMenu.Title = MwServerConstants.AcquirerFeesManagement;
                    }

                    var bankConfiguration = Framework.Manager.CacheManager.Instance.GetBankConfiguration(UserProfile.BankId.GetValueOrDefault());

                    // When disputes are disabled for the user's bank, both the single and bulk
                    // dispute entries are removed. A user without a BankId uses configuration 0.
                    if (!bankConfiguration.IsDisputeEnabled)
                    {
                        var disputeMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == TransactionModuleConstants.TransactionsControllerName && p.Action == TransactionModuleConstants.DisputeTransactionActionName);
                        if (disputeMenu != null)
                        {
                            responseParameter.UserMenu.Remove(disputeMenu);
                        }
                        var bulkDisputeMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == TransactionModuleConstants.TransactionsControllerName && p.Action == TransactionModuleConstants.BulkDisputeTransactionActionName);
                        if (bulkDisputeMenu != null)
                        {
                            responseParameter.UserMenu.Remove(bulkDisputeMenu);
                        }
                    }
                }

                // This step applies to every role after the role-specific trimming. In Production,
                // bank account admins lose the billing report and every other role sees it
                // renamed. Batch and group-category entries are removed for all roles.
                if (SOLRANEX_App_GlobalResources.EnvironmentName == EnvironmentName.Production.ToString())
                {
                    var billingReportMenu = responseParameter.UserMenu.FirstOrDefault(s => s.Title == MwServerConstants.BillingReport && s.MenuId == null);
                    if (billingReportMenu != null)
                    {
                        if (responseParameter.UserRole == Common.Constants.SystemUserType.BankAccountAdmin.ToString())
                            responseParameter.UserMenu.Remove(billingReportMenu);
                        else
                            billingReportMenu.Title = MwServerConstants.UPGBillingReport;
                    }

                    var batchMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == BatchModuleConstants.BatchControllerName
                                 && p.Action == BatchModuleConstants.BatchActionName);
                    if (batchMenu != null)
                    {
                        responseParameter.UserMenu.Remove(batchMenu);
                    }
                    var groupCategory = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == GroupCategoryModuleConstants.GroupCategoryControllerName
                                 && p.Action == GroupCategoryModuleConstants.GroupCategoryActionName);
                    if (groupCategory != null)
                    {
                        responseParameter.UserMenu.Remove(groupCategory);
                    }
                }
                else
                {
                    // The currency list is filled only outside Production. IsLibya must equal
                    // exactly "true": a value such as "True" does not match, so the support entry
                    // stays.
                    responseParameter.CurrencyList = CurrencyDBHelper.GetAllCurrencies();
                    if(SOLRANEX_App_GlobalResources.IsLibya == "true")
                    {
                        var supportMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller == SupportMaterialModuleConstants.SupportMaterialControllerName
                                 && p.Action == SupportMaterialModuleConstants.SupportMaterialActionName);
                        if (supportMenu != null)
                        {
                            responseParameter.UserMenu.Remove(supportMenu);
                        }
                    }
                    
                }

                // A null BankId converts to 0. MerchantRefID is still at its default unless one of
                // the merchant or branch lookups above set it.
                responseParameter.Logo = GetUserLogo(responseParameter.UserRole, Convert.ToInt64(UserProfile.BankId), responseParameter.MerchantRefID);
                // BankCurrency holds the number of decimal places, matched by comparing the
                // currency Id's text with the configured value. If the bank has no default
                // currency, the ?. gives null, nothing matches, and the value falls back to 2.
                if (responseParameter.Profile.BankId != null)
                {
                    var currencyCode = SysConfigurationManager.GetDefaultCurrency((long)responseParameter.Profile.BankId);
                    var currency = CacheManager.Instance.CurrencyList.FirstOrDefault(x => x.Id.ToString() == currencyCode?.ParamValue);
                    if (currency != null)
                    {
                        responseParameter.BankCurrency = currency.DecimalPlace;
                    }
                    else
                    {
                        responseParameter.BankCurrency = 2;
                    }
                }
                else
                {
                    // Users without a bank use 2 decimal places. The one exception is
                    // AccountAdmin, which reads a separate global default currency and also falls
                    // back to 2.
                    if(responseParameter.UserRole == Common.Constants.SystemUserType.AccountAdmin.ToString())
                    {
                        var currencyCode = SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.AccountingAdministratorDefaultCurrency);
                        var currency = CacheManager.Instance.CurrencyList.FirstOrDefault(x => x.Id.ToString() == currencyCode);
                        if (currency != null)
                        {
                            responseParameter.BankCurrency = currency.DecimalPlace;
                        }
                        else
                        {
                            responseParameter.BankCurrency = 2;
                        }
                    }
                    else
                        responseParameter.BankCurrency = 2;
                }
                // The new session id is saved on the profile, returned to the caller and stored in
                // the audit row, so all three hold the same value.
                var newSessionId = Guid.NewGuid().ToString();

                UserProfileDBHelper.SaveUserProfileLoginData(UserProfile.UserId, newSessionId, true);

                responseParameter.SessionId = newSessionId;
                var audit = new Audit()
                {
                    IpAddress = requestParameter.RequestIp,
                    UserName = UserProfile.UserName,
                    Data = string.Empty,
                    UserId = UserProfile.UserId,
                    SessionId = newSessionId
                };
                responseParameter.AuditID = AuditsDBHelper.SaveAudit(audit);
                // Success is set last, so an exception anywhere above leaves it unset.
                responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
            }
            else
            {
                // Every route in this branch throws. The blocked, expired and dormant checks throw
                // their own messages, a user with no trial record is treated as blocked, and all
                // other routes reach the VerifyCode throw at the end.
                if (loginTrial != null)
                {
                    // The limit is checked before this failure is counted. A user already at the
                    // limit is refused here without the count rising further.
                    if (loginTrial.TrialCount >= loginTrialsCounts)
                    {
                        responseParameter.Status = (byte)Common.Constants.UserStatus.Blocked;
                        throw new SOLRANEXBusinessException(UserModuleConstants.BlockedAccount);
                    }
                    // check user expirtation date
                    if (UserProfile.ExpirationDate != null && UserProfile.ExpirationDate < DateTime.Now)
                    {
                        responseParameter.Status = (byte)Common.Constants.UserStatus.ExpiredAccount;
                        throw new SOLRANEXBusinessException(UserModuleConstants.ExpiredAccount);
                    }

                    // Both values go through Convert.ToInt32, so a missing parameter counts as 0
                    // days. With 0, any creation date or last activity before now counts as
                    // dormant.
                    var usersNotLoginForPastDays = Convert.ToInt32(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.UsersNotLoginForPastDays));
                    var firstTimeLoginDormant = Convert.ToInt32(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.FirstTimeLoginDormantDuration));

                    // check user Dromancy
                    if (UserProfile.LastActivityDate == null)
                    {
                        var memberShip = webpages_MembershipDBHelper.Getwebpages_Membership(UserProfile.UserId);

                        if (memberShip != null && memberShip.CreateDate < DateTime.Now.AddDays(-1 * firstTimeLoginDormant))
                        {
                            responseParameter.Status = (byte)Common.Constants.UserStatus.DromantAccount;
                            throw new SOLRANEXBusinessException(UserModuleConstants.DormantAccount);
                        }
                    }
                    else if (UserProfile.LastActivityDate != null && UserProfile.LastActivityDate < DateTime.Now.AddDays(-1 * usersNotLoginForPastDays))
                    {
                        responseParameter.Status = (byte)Common.Constants.UserStatus.DromantAccount;
                        throw new SOLRANEXBusinessException(UserModuleConstants.DormantAccount);
                    }

                    // Only profiles with Status 0 have failures counted. Any other status leaves
                    // the trial record unchanged and ends with the VerifyCode throw.
                    if (UserProfile.Status == 0)
                    {
                        // Failures within the configured number of minutes of the last one add to
                        // the count. Otherwise the count restarts at 1. For example, with a
                        // 10-minute window and a limit of 3, a count of 2 with the last failure 5
                        // minutes ago becomes 3 and blocks the account. If that failure was 15
                        // minutes ago, the count resets to 1.
                        if ((DateTime.Now.Subtract(loginTrial.LastLoginDate).TotalMinutes) < Convert.ToInt32(SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.TimeToVaildateUser)))
                        {
                            loginTrial.TrialCount = loginTrial.TrialCount + 1;
                            loginTrial.LastLoginDate = DateTime.Now;
                            LoginTrialsDBHelper.SaveLoginTrial(loginTrial);

                            if (loginTrial.TrialCount >= loginTrialsCounts)
                            {
                                // The block is made lasting by saving the profile with Blocked
                                // status. The next attempt then stops in BeforeExecute's status
                                // check.
                                UserProfile.Status = (int)Common.Constants.UserStatus.Blocked;
                                LoginTrialsDBHelper.SaveLoginTrial(loginTrial);
                                responseParameter.Status = (byte)Common.Constants.UserStatus.Blocked;
                                UserProfileDBHelper.SaveUserProfile(UserProfile);

                                throw new SOLRANEXBusinessException(UserModuleConstants.BlockedAccount);
                            }
                        }
                        else
                        {
                            loginTrial.TrialCount = 1;
                            loginTrial.LastLoginDate = DateTime.Now;
                            LoginTrialsDBHelper.SaveLoginTrial(loginTrial);
                        }
                    }
                }
                else
                {
                    responseParameter.Status = (byte)Common.Constants.UserStatus.Blocked;
                    throw new SOLRANEXBusinessException(UserModuleConstants.BlockedAccount);
                }

                // Reached when the code was not accepted but no block, expiry or dormancy
                // condition applied.
                throw new SOLRANEXBusinessException(UserModuleConstants.VerifyCode);
            }
        }

        /// <summary>
        /// Removes only the first entry whose controller, action and title all match through
        /// case-sensitive Equals. Passing string.Empty matches entries whose controller and action
        /// are empty strings, not null ones. Calling it twice with the same arguments removes up to
        /// two matching entries.
        /// </summary>
        private static void RemoveSpecificMenuItem(R responseParameter, string controllerName, string actionName, string menuTitle)
        {
            var merchantSummaryMenu = responseParameter.UserMenu.FirstOrDefault(p => p.Controller.Equals(controllerName) &&
                                                                               p.Action.Equals(actionName) && p.Title.Equals(menuTitle));
            if (merchantSummaryMenu != null)
            {
                responseParameter.UserMenu.Remove(merchantSummaryMenu);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The configured membership provider is cast to SimpleMembershipProvider. Any other
        /// provider type makes the cast throw InvalidCastException.
        /// </summary>
        private bool ValidateUser(string userName, string password)
        {
            var provider = (SimpleMembershipProvider)Membership.Provider;

            return provider.ValidateUser(userName, password);
        }

        /// <summary>
        /// Returns the logo as a data URI labeled as a GIF, or null. The bank is looked up once, up
        /// front. Bank and cashier roles use the bank's logo. Merchant roles use the merchant's
        /// logo, then the merchant's bank's logo, and if the merchant is missing, the user's bank
        /// logo. Roles in none of the lists, such as ServiceProviderAccountAdmin or AccountAdmin,
        /// get null.
        /// </summary>
        private string GetUserLogo(string userRole, long bankId, int merchantRefID)
        {
            string logo = null;

            var bank = BankDBHelper.GetBank(bankId);

            if (BankRoles().Contains(userRole))
            {
                var bankMediaImage = bank?.Logo;

                if (bankMediaImage != null)
                {
                    logo = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(bankMediaImage));
                }
            }
            else if (MerchantRoles().Contains(userRole))
            {
                var merchant = MerchantDBHelper.GetMerchant(merchantRefID);

                if (merchant != null)
                {
                    if (merchant.Logo != null)
                    {
                        logo = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(merchant.Logo));
                    }
                    else
                    {
                        // The fallback uses the merchant's own BankId, converted so that null
                        // becomes 0. This can differ from the bankId passed in for the user.
                        var merchantBank = BankDBHelper.GetBank(Convert.ToInt64(merchant.BankId));
                        if (merchantBank != null && merchantBank.Logo != null)
                        {
                            logo = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(merchantBank.Logo));
                        }
                    }
                }
                else
                {
                    var bankMediaImage = bank?.Logo;

                    if (bankMediaImage != null)
                    {
                        logo = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(bankMediaImage));
                    }
                }
            }
            else if (TerminalRoles().Contains(userRole))
            {
                var bankMediaImage = bank?.Logo;

                if (bankMediaImage != null)
                {
                    logo = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(bankMediaImage));
                }
            }

            return logo;
        }

        /// <summary>
        /// A new list is built on each call. Its entries are enum names as text, so they compare
        /// directly with the UserRole string.
        /// </summary>
        private List<string> BankRoles()
        {
            return new List<string>()
            {
                Common.Constants.SystemUserType.BankAdminUser.ToString(),
                Common.Constants.SystemUserType.BankMakerUser.ToString(),
                Common.Constants.SystemUserType.BankApproverUser.ToString(),
                Common.Constants.SystemUserType.BankViewerUser.ToString(),
                Common.Constants.SystemUserType.BankIssuerUser.ToString(),
                Common.Constants.SystemUserType.BankUser.ToString(),
                Common.Constants.SystemUserType.BankAccountAdmin.ToString(),
                Common.Constants.SystemUserType.ServiceProviderBankAdmin.ToString(),
            };
        }

        /// <summary>
        /// These are the same five roles that the merchant and branch lookups in Execute handle.
        /// Branch users are included, so their logo comes from the id set by the branch lookup.
        /// </summary>
        private List<string> MerchantRoles()
        {
            return new List<string>()
            {
                Common.Constants.SystemUserType.POSUser.ToString(),
                Common.Constants.SystemUserType.APIUser.ToString(),
                Common.Constants.SystemUserType.VirtualIdentificationUser.ToString(),
                Common.Constants.SystemUserType.SubMerchantUser.ToString(),
                Common.Constants.SystemUserType.MerchantBranchUser.ToString(),
            };
        }

        /// <summary>
        /// Only cashiers are in this list, and they get their bank's logo, not a terminal or
        /// merchant image.
        /// </summary>
        private List<string> TerminalRoles()
        {
            return new List<string>()
            {
                Common.Constants.SystemUserType.CashierUser.ToString(),
            };
        }

        #endregion
    }
}
