/*
 * Saves a merchant, either new or existing, as one pipeline operation. Execute checks the portal
 * username, runs a fixed sequence of helper steps that fill in keys, dates, linked accounts and
 * terminals on the request, maps the request merchant into merchantObj, commits the unit of work
 * and copies the reference id into the response. Follow-up work is then queued as Hangfire
 * background jobs: user registration, balance limit, cache, shadow balance, terminal user creation
 * and the activation audit. The public static methods below are some of those job bodies, so they
 * get the request, response and pre-save merchant as arguments instead of instance state. On any
 * exception the log is written, a Tahweel registration made during this call may be undone, and
 * the exception is rethrown.
 */
#region Using Directives

using AutoMapper;
using Common.Constants.Resources;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Definitions.Transform;
using Framework.Manager;
using Hangfire;
using SOLRANEX.DBHelper;
using SOLRANEX.EntityDBHelper;
using SOLRANEX.HostsCommunicatorEngine.Merchant;
using SOLRANEX.Security;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#endregion Using Directives

namespace SOLRANEX.MerchantManagement
{
    public partial class SaveMerchant<T, R> : TransformOperationBase<T, R>
        where T : SaveMerchantReq, new()
        where R : SaveMerchantRes, new()
    {
        #region Overrides

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Stays null for a new merchant, and later steps and the queued jobs use its null-ness
            // to tell a create from an update.
            Common.DbPropertyLayer.Merchant existingMerchant = null;
            // Starts with no value, so the catch block can unregister from Tahweel only if
            // HandleMeezaDigital had already returned true before the failure.
            bool? isTahweelRegistered = new bool?();
            string errorMessage = string.Empty;
            try
            {
                this.serviceLogs.AppendLine(string.Format("--- Start Execute  MerchantId:{0} - MerchantRefId: {1} - Date {2}", (object) requestParameter.Merchant.MerchantId, (object) requestParameter.Merchant.MerchantRefId, (object) DateTime.Now));
                //Check if username is used before for another merchant with different merchantid
                this.serviceLogs.AppendLine(string.Format("--- Start GetUserProfileByUserName  MerchantId:{0} - MerchantRefId: {1} - Date {2}", (object) requestParameter.Merchant.MerchantId, (object) requestParameter.Merchant.MerchantRefId, (object) DateTime.Now));
                // The profile lookup is by username only. At the check below it only causes a
                // rejection when no existing merchant was loaded. For an update, whatever profile
                // is found is not compared with this merchant.
                Common.DbPropertyLayer.UserProfile userProfile = UserProfileDBHelper.GetUserProfileByUserName(requestParameter.MerchantUserName);
                this.serviceLogs.AppendLine(string.Format("--- End GetUserProfileByUserName  MerchantId:{0} - MerchantRefId: {1} - Date {2}", (object) requestParameter.Merchant.MerchantId, (object) requestParameter.Merchant.MerchantRefId, (object) DateTime.Now));
                this.serviceLogs.AppendLine(string.Format("--- Start GetMerchant  MerchantId:{0} - MerchantRefId: {1} - Date {2}", (object) requestParameter.Merchant.MerchantId, (object) requestParameter.Merchant.MerchantRefId, (object) DateTime.Now));
                // A MerchantRefId of zero or less marks a new merchant, so no database lookup is
                // made.
                if (requestParameter.Merchant.MerchantRefId > 0L)
                    existingMerchant = MerchantDBHelper.GetMerchant(requestParameter.Merchant.MerchantRefId, false);
                this.serviceLogs.AppendLine(string.Format("--- End GetMerchant  MerchantId:{0} - MerchantRefId: {1} - Date {2}", (object) requestParameter.Merchant.MerchantId, (object) requestParameter.Merchant.MerchantRefId, (object) DateTime.Now));
                if (existingMerchant == null && userProfile != null)
                    throw new SOLRANEXBusinessException("The portal Login Username for this merchant is already used before!");
                else if (HandlingDeleteMerchant(requestParameter, responseParameter, existingMerchant)) return;
                // Starts false. VPOSTerminal returns the value to use, and it is later passed to
                // UpdateVposTerminal and to the CreateVPOSTerminalUser job.
                bool createVposUser = false;
                SaveApplePay(requestParameter);
                CheckingUPGMerchantAccount(requestParameter);
                MoMoPayAccount(requestParameter);
                UpdateMerchantIdReferences(requestParameter, existingMerchant);
                // A caller-supplied secure key is kept. Otherwise the text of a new GUID is taken
                // as 36 ASCII bytes, hex-encoded, and passed through
                // RC4DataEncryption.EncryptData.
                if (string.IsNullOrWhiteSpace(requestParameter.Merchant.MerchantSecureKey))
                {
                    byte[] numArray = Encoding.ASCII.GetBytes(Guid.NewGuid().ToString());
                    string data = HexConverter.ByteArrayToString(numArray);
                    requestParameter.Merchant.MerchantSecureKey = RC4DataEncryption.EncryptData(data);
                }
                // The notify secret defaults to the secure key, but only when a notify URL is set
                // and no secret was given.
                if (string.IsNullOrWhiteSpace(requestParameter.Merchant.NotifySecretKey) && !string.IsNullOrWhiteSpace(requestParameter.Merchant.NotifyURL))
                    requestParameter.Merchant.NotifySecretKey = requestParameter.Merchant.MerchantSecureKey;
                // An update keeps the stored creation date, while a new merchant gets the current
                // time. The last update date is always refreshed.
                requestParameter.Merchant.CreationDate = !(existingMerchant == null) ? existingMerchant.CreationDate : new DateTime?(DateTime.Now);
                requestParameter.Merchant.LastUpdateDate = new DateTime?(DateTime.Now);
                // Add web terminal
                responseParameter.WebTerminalTerminalId = AddWebTerminal(requestParameter, existingMerchant);
                // Handling Meeza Digital
                isTahweelRegistered = HandleMeezaDigital(requestParameter, responseParameter, existingMerchant, errorMessage);
                createVposUser = VPOSTerminal(requestParameter, existingMerchant, createVposUser);
                // handling UPG account
                UPGAccount(requestParameter, existingMerchant);
                // Tokenization
                MerchantTokenization(requestParameter);
                // Handle PrivoraPay Account
                UpdatePrivoraPayTerminalRelatedToMerchant(requestParameter, existingMerchant);
                long? mVisaAccountId = CreatemVisaAccount(requestParameter, responseParameter, existingMerchant);
                UpdateMerchantAccounts(requestParameter);
                // AutoMapper builds a new entity from the request merchant as it stands here.
                // Changes that later steps make to requestParameter.Merchant are not carried into
                // merchantObj by this map.
                this.merchantObj = this.mapper.Map<SOLRANEX.EntityDBHelper.Merchant>(requestParameter.Merchant);

                this.merchantObj.Logo = requestParameter.Merchant.Logo == null ? null : requestParameter.Merchant.Logo;
                //Save Merchant MIGS Account
                MerchantMiGSAccount(requestParameter);
                //Save Merchant CyberSource Account
                MerchantCyberSourceAccount(requestParameter);
                //Save Merchant MPGS Account
                MerchantMPGSAccount(requestParameter);
                MerchantDocuments(requestParameter);
                List<int> intList;
                MerchantMDRExceptional(requestParameter, out intList);
                MerchantData(requestParameter, existingMerchant);
                HandlingSaveMerchant(requestParameter, existingMerchant);
                UpdateTerminalsWithWalletAccId(requestParameter);
                // Blocks until the commit finishes. Later, the reference id is read from
                // merchantObj and the jobs are queued, so none of that happens when the commit
                // throws.
                this.CurrentUow.Commit().Wait();
                UpdateTerminalsMVisaAcc(responseParameter);
                UpdateVposTerminal(responseParameter, createVposUser);

                // The committed reference id goes into the request and the response. The response
                // MerchantId is also set from it, cast to long.
                requestParameter.Merchant.MerchantRefId = responseParameter.MerchantRefId = this.merchantObj.MerchantRefID;
                responseParameter.MerchantId = (long)responseParameter.MerchantRefId;
                this.PipelineMagicField = requestParameter.Merchant.MerchantRefId.ToString();
                responseParameter.Success = SuccessEnum.Success;

                // Hangfire serializes the arguments when the job is enqueued, so each job works on
                // a copy of the request, response and existing merchant as they stand now. The six
                // jobs run independently, with no ordering between them.
                BackgroundJob.Enqueue(() => SaveMerchant<T, R>.HandlingRegisterUser_SuspedTahweel_mVisa(requestParameter, responseParameter, existingMerchant));
                BackgroundJob.Enqueue(() => SaveMerchant<T, R>.HandlingMerchantBalanceLimit(requestParameter));
                BackgroundJob.Enqueue(() => SaveMerchant<T, R>.HandlingCachedMerchantId(requestParameter, responseParameter, existingMerchant));
                BackgroundJob.Enqueue(() => SaveMerchant<T, R>.HandlingMerchantShadowBalance(requestParameter, responseParameter));
                BackgroundJob.Enqueue(() => SaveMerchant<T, R>.CreateVPOSTerminalUser(requestParameter, responseParameter, createVposUser));
                BackgroundJob.Enqueue(() => SaveMerchant<T, R>.SaveAudits(requestParameter, responseParameter, existingMerchant));

                this.serviceLogs.AppendLine(string.Format("--- End Execute  MerchantId:{0} - MerchantRefId: {1} - Date {2}", (object)requestParameter.Merchant.MerchantId, (object)requestParameter.Merchant.MerchantRefId, (object)DateTime.Now));
                LogManager.LogMessage(this.serviceLogs, "SaveMerchant");
            }
            catch (Exception ex)
            {
                this.serviceLogs.AppendLine(string.Format("--- Exception:{0} - Date {1}", (object)ex.Message, (object)DateTime.Now));
                LogManager.LogMessage(this.serviceLogs, "SaveMerchant");
                // The rollback runs only if this call registered the merchant with Tahweel and the
                // merchant was not already a Tahweel merchant before this save.
                if (isTahweelRegistered.HasValue && isTahweelRegistered.Value && (requestParameter.Merchant.IsTahweel && (existingMerchant == null || !existingMerchant.IsTahweel)))
                    SaveMerchant<T, R>.UnRegisterMerchantFromTahweel(requestParameter, requestParameter.Merchant.MerchantId, requestParameter.MerchantWalletAccount, true, out errorMessage);
                // A bare throw rethrows the original exception with its stack trace after cleanup.
                throw;
            }
        }

        #endregion Overrides

        #region Class public Methods

        /// <summary>
        /// Creates the terminal user only when VPOSTerminal asked for one and the global resource
        /// setting CreateTerminalWithoutUser is off. It uses the node id that Execute stored in the
        /// response.
        /// </summary>
        public static void CreateVPOSTerminalUser(T requestParameter, R responseParameter, bool createVposUser)
        {
           if (createVposUser && !SOLRANEX_App_GlobalResources.CreateTerminalWithoutUser)
                SaveMerchant<T, R>.CreateVposTerminalUser(requestParameter, responseParameter.VposTerminalNodeId);
        }

        public static void SaveAudits(T requestParameter, R responseParameter, Common.DbPropertyLayer.Merchant existingMerchant)
        {
            // An activation audit is written for every new merchant, and for an existing one only
            // when IsTerminalsActive changed in this save.
            if ((existingMerchant != null && existingMerchant.IsTerminalsActive != requestParameter.Merchant.IsTerminalsActive) || existingMerchant == null)
            {
                Common.DbPropertyLayer.MerchantActivationAudit audit = new Common.DbPropertyLayer.MerchantActivationAudit();
                audit.AuditDate = DateTime.Now;
                audit.IsActive = requestParameter.Merchant.IsTerminalsActive;
                // Uses the response's MerchantRefId because that holds the id read after the
                // commit, which a new merchant did not have in its request.
                audit.MerchantRefId = responseParameter.MerchantRefId;
                MerchantActivationAuditDBHelper.SaveAudit(audit);
            }
        }

        public static void HandlingMerchantShadowBalance(T requestParameter, R responseParameter)
        {
            int? currency = new int?();
            // The currency is the bank's default currency parameter, with a missing BankId looked
            // up as 0. An absent or blank parameter leaves currency null, and a non-numeric value
            // makes Convert.ToInt32 throw.
            Common.DbPropertyLayer.ConfParameter confParameter = SysConfigurationManager.GetDefaultCurrency(requestParameter.Merchant.BankId.GetValueOrDefault());
            if (confParameter != null && !string.IsNullOrWhiteSpace(confParameter.ParamValue))
                currency = new int?(Convert.ToInt32(confParameter.ParamValue));
            int decimalFraction = CurrencyManagement.GetDecimalFraction(currency);
            // The SVA flag is stored as 1 or 0. A missing MaxBalanceLimit counts as 0 and is
            // converted with the currency's decimal fraction before it is stored.
            ShadowBalanceDBHelper.UpdateShadowBalanceMerchantData(responseParameter.MerchantRefId, requestParameter.Merchant.IsSVAAccount ? 1 : 0, AmountConverter.ConvertToPiaster(new decimal?(requestParameter.MaxBalanceLimit.GetValueOrDefault()), decimalFraction));
        }

        public static void HandlingCachedMerchantId(T requestParameter, R responseParameter, Common.DbPropertyLayer.Merchant existingMerchant)
        {
            // Releases the booking on the merchant id, using its whole-number part, whether the
            // merchant is new or updated.
            CacheManager.Instance.DeleteBookedMerchantId(Math.Truncate(requestParameter.Merchant.MerchantId));

            // A new merchant is added to the cache as not deleted. Each terminal id the response
            // holds, if positive, is moved from booked to in use, and an id of zero or less is
            // skipped.
            if (existingMerchant == null)
            {
                CachedMerchant merchant = new CachedMerchant();
                merchant.BankId = requestParameter.Merchant.BankId;
                merchant.IsDeleted = new bool?(false);
                merchant.MerchantId = requestParameter.Merchant.MerchantId;
                merchant.MerchantRefId = requestParameter.Merchant.MerchantRefId;
                merchant.SettlementAccountType = requestParameter.MerchantSettlementData.SettlementAccountType;

                CacheManager.Instance.AddNewMerchant(merchant);

                if (responseParameter.VposTerminalTerminalId > 0)
                {
                    CacheManager.Instance.DeleteBookedTerminalId(responseParameter.VposTerminalTerminalId);
                    CacheManager.Instance.AddNewTerminalId(responseParameter.VposTerminalTerminalId);
                }

                if (responseParameter.WebTerminalTerminalId > 0)
                {
                    CacheManager.Instance.DeleteBookedTerminalId(responseParameter.WebTerminalTerminalId);
                    CacheManager.Instance.AddNewTerminalId(responseParameter.WebTerminalTerminalId);
                }

                if (responseParameter.WalletTerminalId > 0)
                {
                    CacheManager.Instance.DeleteBookedTerminalId(responseParameter.WalletTerminalId);
                    CacheManager.Instance.AddNewTerminalId(responseParameter.WalletTerminalId);
                }
            }
            else
            {
                // An existing merchant is refreshed in place or re-added by UpdateCachedMerchant.
                UpdateCachedMerchant(requestParameter);
            }
        }

        public static void UpdateCachedMerchant(T requestParameter)
        {
            // Matches on reference id and takes the first cached entry found, so any later
            // duplicate is left untouched.
            CachedMerchant merchant = CacheManager.Instance.MerchantList.FirstOrDefault(s => s.MerchantRefId == requestParameter.Merchant.MerchantRefId);

            if (merchant != null)
            {
                // The null-conditional leaves the settlement account type null when the request
                // has no settlement data, instead of throwing.
                merchant.SettlementAccountType = requestParameter.MerchantSettlementData?.SettlementAccountType;
                merchant.IsDeleted = requestParameter.Merchant.IsDeleted;
            }
            else
            {
                // When no cached entry exists, a full entry is built from the request, keeping its
                // deleted flag as sent.
                merchant = new CachedMerchant();
                merchant.BankId = requestParameter.Merchant.BankId;
                merchant.IsDeleted = requestParameter.Merchant.IsDeleted;
                merchant.MerchantId = requestParameter.Merchant.MerchantId;
                merchant.MerchantRefId = requestParameter.Merchant.MerchantRefId;
                merchant.SettlementAccountType = requestParameter.MerchantSettlementData?.SettlementAccountType;

                CacheManager.Instance.AddNewMerchant(merchant);
            }
        }

        #endregion Class public Methods
    }
}
