/*
 * Checks a merchant save request in two stages: ValidateRequest and BeforeExecute. ValidateRequest
 * checks the request's fields, the configured per-bank merchant ID range, and that the merchant
 * ID, acquirer ID, terminal acquirer IDs and name are not already taken. It also checks the parent
 * or aggregator link. Along the way it stores the existing merchant in currentmerchant (only for
 * non-deleted requests) and the parent in parentMerchant. BeforeExecute reads currentmerchant for
 * its delete, aggregator, username, mVisa and bin-range checks. ValidateSubMerchantLimit compares
 * the request's transaction limits with those of the merchants that are loaded by its
 * MerchantRefId.
 */
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Framework.Core;
using SOLRANEX.DBHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Common.Constants.Resources;
using Common.Constants;

namespace SOLRANEX.MerchantManagement
{
    public partial class SaveMerchant<T, R> : TransformOperationBase<T, R>
        where T : SaveMerchantReq, new()
        where R : SaveMerchantRes, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {
            // The log line uses null-conditional access because it runs before the null check
            // below, so a null request logs empty values instead of throwing here.
            this.serviceLogs.AppendLine(string.Format("--- Start ValidateRequest  MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter?.Merchant?.MerchantId, requestParameter?.Merchant?.MerchantRefId, DateTime.Now));
            // A missing request or merchant is a system error rather than a business one, and it
            // stops all further checks.
            if (requestParameter == null || requestParameter.Merchant == null)
            {
                throw new SOLRANEXSystemException(Common.Constants.MwServerConstants.InvalidRequest);
            }
            // Delete requests skip every field and uniqueness check in this block; only the
            // parent/aggregator check after it still applies to them.
            if (!requestParameter.Merchant.IsDeleted)
            {

                // The mobile number is required only when a wallet account object is sent; a
                // Tahweel merchant with a null wallet account passes.
                if (requestParameter.Merchant.IsTahweel && requestParameter.MerchantWalletAccount != null && string.IsNullOrWhiteSpace(requestParameter.MerchantWalletAccount.MobileNumber))
                {
                    throw new SOLRANEXBusinessException("Invalid Meeza Digital Mobile Number.");
                }

                if (requestParameter.Merchant.MerchantId <= 0)
                {
                    throw new SOLRANEXBusinessException(Common.Constants.MwServerConstants.InvalidMerchantId);
                }

                // A blank acquirer ID is normalised to empty, so the acquirer uniqueness lookup
                // further down is skipped for it.
                if (string.IsNullOrWhiteSpace(requestParameter.Merchant.AcquirerId))
                {
                    requestParameter.Merchant.AcquirerId = string.Empty;
                }
                if (string.IsNullOrWhiteSpace(requestParameter.Merchant.MerchantName))
                {
                    throw new SOLRANEXBusinessException(Common.Constants.MwServerConstants.InvalidMerchantName);
                }

                // Both range bounds come from per-bank configuration; if a value is missing or
                // unparsable, TryParse leaves it at 0. If the upper bound is 0, every ID is
                // rejected, since IDs are already known to be above 0. Example: with a range of
                // 1000 to 1999, ID 2500 fails.
                decimal merchIdFrom;
                decimal.TryParse(Framework.Manager.SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MerchantIdsFrom, requestParameter.Merchant.BankId), out merchIdFrom);
                decimal merchIdTo;
                decimal.TryParse(Framework.Manager.SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.MerchantIdsTo, requestParameter.Merchant.BankId), out merchIdTo);
                if (requestParameter.Merchant.MerchantId > merchIdTo || requestParameter.Merchant.MerchantId < merchIdFrom)
                {
                    throw new SOLRANEXBusinessException(string.Format(BusinessExceptionConstants.InvalidMerchanyInterval, merchIdFrom, merchIdTo));
                }
                // This sets the currentmerchant field that BeforeExecute reads later. A record
                // with the same MerchantId but a different MerchantRefId means the ID belongs to
                // another merchant.
                currentmerchant = MerchantDBHelper.GetMerchantByMerchantId(requestParameter.Merchant.MerchantId, true);
                if (currentmerchant != null && currentmerchant.MerchantRefId != requestParameter.Merchant.MerchantRefId)
                {
                    throw new SOLRANEXBusinessException(Common.Constants.MwServerConstants.NotValidMerchantId);
                }

                if (!string.IsNullOrWhiteSpace(requestParameter.Merchant.AcquirerId))
                {
                    // BankId.Value throws if BankId has no value, whereas the name lookup below
                    // uses GetValueOrDefault. A clash counts only when the merchant found is in
                    // the same bank and has a different MerchantRefId.
                    var merchantByAcquirer = MerchantDBHelper.GetMerchantByAcquirerId(requestParameter.Merchant.AcquirerId, requestParameter.Merchant.BankId.Value);
                    if (merchantByAcquirer != null && merchantByAcquirer.BankId == requestParameter.Merchant.BankId && merchantByAcquirer.MerchantRefId != requestParameter.Merchant.MerchantRefId)
                    {
                        throw new SOLRANEXBusinessException(Common.Constants.MwServerConstants.NotValidAquirerId);
                    }
                }
                //In case of site create and change to the merchant vpos terminallId it should valid
                if (!string.IsNullOrWhiteSpace(requestParameter.VposAcquirerId))
                {
                    // Any existing terminal with this acquirer terminal ID in the bank is
                    // rejected, whichever merchant owns it.
                    var currentTerminal = TerminalDBHelper.GetTerminalByAcquirerTerminalId(requestParameter.VposAcquirerId, requestParameter.Merchant.BankId.Value);
                    if (currentTerminal != null)
                    {
                        throw new SOLRANEXBusinessException(Common.Constants.MwServerConstants.InvalidTerminalAquirerId);
                    }
                }
                if (!string.IsNullOrWhiteSpace(requestParameter.WebAcquirerId))
                {
                    // Applies the same rule to the web acquirer terminal ID, with the same error
                    // message as the VPOS check.
                    var currentTerminal = TerminalDBHelper.GetTerminalByAcquirerTerminalId(requestParameter.WebAcquirerId, requestParameter.Merchant.BankId.Value);
                    if (currentTerminal != null)
                    {
                        throw new SOLRANEXBusinessException(Common.Constants.MwServerConstants.InvalidTerminalAquirerId);
                    }
                }

                // Names must be unique within a bank; the record being edited, matched by
                // MerchantRefId, is allowed to keep its own name.
                var merchantByName = MerchantDBHelper.GetMerchantByMerchantName(requestParameter.Merchant.MerchantName, requestParameter.Merchant.BankId.GetValueOrDefault());
                if (merchantByName != null && merchantByName.MerchantRefId != requestParameter.Merchant.MerchantRefId)
                {
                    throw new SOLRANEXBusinessException(Common.Constants.MwServerConstants.NotValidMerchantName);
                }

                // Runs only in the App environment, compared case-insensitively. An existing
                // merchant cannot have VPOS switched off while it still has VPOS terminals.
                if (SOLRANEX_App_GlobalResources.EnvironmentName.ToUpper() == Common.Constants.EnvironmentName.App.ToString().ToUpper())
                {
                    if (requestParameter.Merchant.MerchantRefId > 0 && !requestParameter.Merchant.VPOSEnabled)
                    {
                        var currentTerminals = TerminalDBHelper.GetAllTerminalsByMerchantAndTerminalTypeName(requestParameter.Merchant.MerchantRefId, TerminalTypes.Vpos);
                        if (currentTerminals != null && currentTerminals.Count > 0)
                        {
                            throw new SOLRANEXBusinessException(Common.Constants.MwServerConstants.VPOSTerminalDelete);
                        }
                    }
                }

            }
            // MerchantParentId takes precedence over AggregatorId when both are set. The parent
            // must exist and must itself have neither a parent nor an aggregator, which limits the
            // hierarchy to one level below a top-level merchant.
            if (requestParameter.Merchant.MerchantParentId.HasValue || requestParameter.Merchant.AggregatorId.HasValue)
            {
                parentMerchant = MerchantDBHelper.GetMerchant(requestParameter.Merchant.MerchantParentId.HasValue ? requestParameter.Merchant.MerchantParentId.GetValueOrDefault() : requestParameter.Merchant.AggregatorId.GetValueOrDefault(), false);
                if (parentMerchant == null || parentMerchant.MerchantParentId.HasValue || parentMerchant.AggregatorId.HasValue)
                {
                    throw new SOLRANEXSystemException("The parent is already sub merchant.");
                }
                // This environment check uses case-sensitive Equals, unlike the ToUpper comparison
                // above, and applies only to parent links, not aggregator links.
                if (requestParameter.Merchant.MerchantParentId.HasValue && SOLRANEX_App_GlobalResources.EnvironmentName.Equals(Common.Constants.EnvironmentName.App.ToString()))
                {
                    int sumMerchantCount;
                    // A limit of 0, or one that is missing or unparsable, turns the child-count
                    // check off.
                    int.TryParse(Framework.Manager.SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.ChildMerchantCountLimit, requestParameter.Merchant.BankId), out sumMerchantCount);
                    if (sumMerchantCount > 0)
                    {
                        var MerchantRefIds = SOLRANEX.DBHelper.MerchantDBHelper.GetChildMerchantByMerchantRefId(parentMerchant.MerchantRefId);
                        // Only a new merchant (MerchantRefId <= 0) or one not yet listed under
                        // this parent is counted against the limit. Example: with a limit of 3 and
                        // 3 existing children, adding a fourth fails, while editing one of the
                        // three passes.
                        if (requestParameter.Merchant.MerchantRefId <= 0 || MerchantRefIds.FindIndex(s => s == requestParameter.Merchant.MerchantRefId) == -1)
                        {
                            if (MerchantRefIds.Count >= sumMerchantCount)
                            {
                                throw new SOLRANEXBusinessException("You have reached maximum number of child merchants.");
                            }
                        }
                    }
                }
            }
            this.serviceLogs.AppendLine(string.Format("--- End ValidateRequest  MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));
        }

        /// <summary>
        /// BeforeExecute relies on currentmerchant having been set by ValidateRequest. That happens
        /// only for non-deleted requests, so the aggregator check in the delete branch depends on
        /// whatever value the field already holds.
        /// </summary>
        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            this.serviceLogs.AppendLine(string.Format("--- Start BeforeExecute  MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));
            // A delete is blocked, in this order, by linked terminals, aggregator sub-merchants,
            // sub-merchants, and finally a non-zero AMS balance.
            if (requestParameter.Merchant.IsDeleted)
            {
                if (TerminalMerchantDBHelper.CheckTerminalsBeforDeleteMerchant(requestParameter.Merchant.MerchantRefId))
                {
                    throw new SOLRANEXBusinessException(BusinessExceptionConstants.TerminalRelatedToOneMerchant);
                }
                if (currentmerchant != null && currentmerchant.IsAggregator)
                {
                    if (MerchantDBHelper.CheckFoundSubMerchantForAggregator(requestParameter.Merchant.MerchantRefId))
                    {
                        throw new SOLRANEXBusinessException(BusinessExceptionConstants.SubMerchantRelatedToAggregatorMerchantDelete);
                    }
                }
                var subMerchantIds = MerchantDBHelper.GetSubMerchantIds(requestParameter.Merchant.MerchantRefId);
                if (subMerchantIds.Any())
                {
                    throw new SOLRANEXBusinessException(BusinessExceptionConstants.SubMerchantRelatedToMerchantDelete);
                }

                // The balance object is dereferenced directly, so this step assumes the helper
                // returns a record for the merchant.
                AMSBalance merchantAmsBalance = AMSBalanceDBHelper.GetMerchantAMSBalance(requestParameter.Merchant.MerchantRefId);

                var balance = merchantAmsBalance.Balance;
                // Any non-zero balance blocks deletion. For example, 150 must be withdrawn first,
                // and -20 sends the user to the negative balance report.
                if (balance > 0)
                {
                    throw new SOLRANEXBusinessException(BusinessExceptionConstants.MerchantHasBalanceShouldBeWithdrawalFirst);
                }
                else if (balance < 0)
                {
                    throw new SOLRANEXBusinessException("Merchant has pending balance please check negative balance report");
                }
            }

            else
            {

                // An aggregator that still has sub-merchants cannot clear its IsAggregator flag;
                // keeping the flag set passes.
                if (currentmerchant != null && currentmerchant.IsAggregator)
                {
                    if (!requestParameter.Merchant.IsAggregator && MerchantDBHelper.CheckFoundSubMerchantForAggregator(requestParameter.Merchant.MerchantRefId))
                    {
                        throw new SOLRANEXBusinessException(BusinessExceptionConstants.SubMerchantRelatedToAggregatorMerchantChangeIsAggregator);
                    }
                }
            }
            this.serviceLogs.AppendLine(string.Format("--- Start GetUserProfileByUserName at BeforeExecute  MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));
            // Any existing profile with this username rejects the request, including when the
            // merchant is being updated rather than created.
            var userProfiles = UserProfileDBHelper.GetUserProfileByUserName(requestParameter.MerchantUserName);
            this.serviceLogs.AppendLine(string.Format("--- End GetUserProfileByUserName at BeforeExecute  MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));
            if (userProfiles != null)
            {
                throw new SOLRANEXBusinessException("The portal Login Username for this merchant is already used before!");
            }

            this.serviceLogs.AppendLine(string.Format("--- Start Check If Remove mVisa Account at BeforeExecute  MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));
            // Applies to existing merchants whose request carries no mVisa account. If more than
            // one merchant is counted for the mVisa account, removal is refused.
            if (requestParameter.Merchant.MerchantRefId > 0 && requestParameter.MerchantmVisaAccount == null)
            {
                var entityCount = CountDBHelper.GetEntityCount(Framework.Definitions.CountEntities.MerchantCountByMVisaAccount, merchantRefId: requestParameter.Merchant.MerchantRefId);
                if (entityCount != null && entityCount.Count > 1)
                {
                    // Before throwing, the response is filled with the current mVisa account and
                    // bin-range flag. This is the only place in this code where BeforeExecute
                    // writes to the response.
                    if (requestParameter.Merchant.mVisaAccountId.HasValue)
                    {
                        responseParameter.MerchantmVisaAccount = mVisaAccountDBHelper.GetmVisaAccount((long)requestParameter.Merchant.mVisaAccountId);
                        responseParameter.IsSetmVisaBinRange = currentmerchant.IsSetmVisaBinRange;
                    }
                    throw new SOLRANEXBusinessException(BusinessExceptionConstants.RelatedDigitalQRTerminalEnablemVisa);
                }
            }
            this.serviceLogs.AppendLine(string.Format("--- End Check If Remove mVisa Account at BeforeExecute  MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));

            // Changing IsSetmVisaBinRange on an existing merchant is refused in two cases. It is
            // always refused for a non-aggregator. For an aggregator, it is refused when the
            // request carries an mVisa account and the stored merchant already has one.
            if (currentmerchant != null && currentmerchant.IsSetmVisaBinRange != requestParameter.Merchant.IsSetmVisaBinRange && ((requestParameter.MerchantmVisaAccount != null && currentmerchant.mVisaAccountId.HasValue && requestParameter.Merchant.IsAggregator) || !requestParameter.Merchant.IsAggregator))
            {
                throw new SOLRANEXBusinessException(BusinessExceptionConstants.InvalidChangeIsSetmVisaBinRange);
            }

            this.serviceLogs.AppendLine(string.Format("--- End BeforeExecute  MerchantId:{0} - MerchantRefId: {1} - Date {2}", requestParameter.Merchant.MerchantId, requestParameter.Merchant.MerchantRefId, DateTime.Now));

        }

        /// <summary>
        /// Loads the limit rows returned for the request's MerchantRefId and compares them field by
        /// field with the request's MerchantTransactionLimit. A limit of 0 or less skips that
        /// field's comparison, and an empty or null result skips everything.
        /// </summary>
        private static void ValidateSubMerchantLimit(T requestParameter)
        {
            var merchantEntity = MerchantDBHelper.GetMerchantLimitByAggregatorId(requestParameter.Merchant.MerchantRefId);

            if (merchantEntity != null && merchantEntity.Any())
            {
                if (requestParameter.MerchantTransactionLimit.DailyLimitAmount > 0)
                {
                    // Example: a requested daily limit of 5000 fails if any loaded row has a daily
                    // limit of 6000.
                    if (merchantEntity.Any(x => x.DailyLimitAmount > requestParameter.MerchantTransactionLimit.DailyLimitAmount))
                    {
                        throw new SOLRANEXBusinessException(MwServerConstants.AggregatorMerchantLimitBiggerThenSubMerchant);
                    }
                }
                if (requestParameter.MerchantTransactionLimit.MaxTxnCountDay > 0)
                {
                    if (merchantEntity.Any(x => x.MaxTxnCountDay > requestParameter.MerchantTransactionLimit.MaxTxnCountDay))
                    {
                        throw new SOLRANEXBusinessException(MwServerConstants.AggregatorMerchantLimitBiggerThenSubMerchant);
                    }
                }
                if (requestParameter.MerchantTransactionLimit.MaxTxnLimit > 0)
                {
                    if (merchantEntity.Any(x => x.MaxTxnLimit > requestParameter.MerchantTransactionLimit.MaxTxnLimit))
                    {
                        throw new SOLRANEXBusinessException(MwServerConstants.AggregatorMerchantLimitBiggerThenSubMerchant);
                    }
                }
                if (requestParameter.MerchantTransactionLimit.MinTxnAmount > 0)
                {
                    // Unlike the other fields, this comparison is negated: the request fails
                    // unless at least one loaded row has a MinTxnAmount greater than the requested
                    // minimum.
                    if (!merchantEntity.Any(x => x.MinTxnAmount > requestParameter.MerchantTransactionLimit.MinTxnAmount))
                    {
                        throw new SOLRANEXBusinessException(MwServerConstants.AggregatorMerchantLimitBiggerThenSubMerchant);
                    }
                }
                if (requestParameter.MerchantTransactionLimit.MonthlyLimitAmount > 0)
                {
                    // The monthly limit follows the same rule as the daily limit: the request
                    // fails if any loaded row exceeds the requested amount.
                    if (merchantEntity.Any(x => x.MonthlyLimitAmount > requestParameter.MerchantTransactionLimit.MonthlyLimitAmount))
                    {
                        throw new SOLRANEXBusinessException(MwServerConstants.AggregatorMerchantLimitBiggerThenSubMerchant);
                    }
                }
            }
        }
    }
}
