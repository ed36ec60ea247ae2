/*
 * Loads a single merchant and assembles its related records into one response. The merchant is
 * found by the first usable key in the request; if none matches, only the success flag is set.
 * When a merchant is found, its channel flags can first be refreshed through the merchant channel
 * operation. Each linked account, limit and settlement record is then loaded only if its id is
 * present, followed by bank routing, stored-value balance, documents and the approval lock state.
 */
using System;
using Common.Constants;
using Common.Message.Framework.core;
using Common.Message.PrivoraBillMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;

namespace SOLRANEX.PrivoraBillManagement
{
    public class FetchMerchant : FetchMerchant<FetchMerchantReq, FetchMerchantRes>
    {

    }

    public class FetchMerchant<T, R> : PrivoraBillOperationBase<T, R>
        where T : FetchMerchantReq, new()
        where R : FetchMerchantRes, new()
    {
        #region Protected Methods

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Keys are tried in order: MerchantRefId, then AcquirerId, then MerchantId, then
            // MerchantName, which is used only together with a positive BankId; once an earlier
            // key is set, later keys are ignored even if it finds nothing.
            if (requestParameter.MerchantRefId > 0)
            {
                responseParameter.Merchant = MerchantDBHelper.GetMerchant(requestParameter.MerchantRefId, false);
            }
            else if (!string.IsNullOrWhiteSpace(requestParameter.AcquirerId))
            {
                var merchant = MerchantDBHelper.GetMerchantByAcquirerId(requestParameter.AcquirerId, requestParameter.BankId);
                // A merchant returned for the acquirer id is discarded unless its BankId equals
                // the requested one, so a match under another bank yields null.
                responseParameter.Merchant = merchant != null && merchant.BankId == requestParameter.BankId ? merchant : null;
            }
            else if (requestParameter.MerchantId > 0)
            {
                responseParameter.Merchant = MerchantDBHelper.GetMerchantByMerchantId(requestParameter.MerchantId, false);
            }
            else if (!string.IsNullOrEmpty(requestParameter.MerchantName) && requestParameter.BankId > 0)
            {
                responseParameter.Merchant = MerchantDBHelper.GetMerchantByMerchantName(requestParameter.MerchantName, requestParameter.BankId);
            }

            //////Fetching Tahweel, mVisa and other Accounts if any of them is assigned
            if (responseParameter.Merchant != null)
            {
                // Only an explicit true runs the channel refresh.
                if (requestParameter.AggregatorServices == true)
                {
                    FetchMerchantChannel fetchMerchantChannel = new FetchMerchantChannel();
                    // The channel result overwrites the merchant's Tahweel and mVisa flags and its
                    // wallet, mVisa and MasterPath account ids; this runs before the account
                    // lookups below so they use the refreshed ids.
                    var res = fetchMerchantChannel.ExecuteOperation(new FetchMerchantChannelReq { Merchant = responseParameter.Merchant });
                    responseParameter.Merchant.IsTahweel = res.IsTahweel;
                    responseParameter.Merchant.IsmVisa = res.IsmVisa;
                    responseParameter.Merchant.WalletAccountId = res.WalletAccountId;
                    responseParameter.Merchant.mVisaAccountId = res.mVisaAccountId;
                    responseParameter.Merchant.MasterPathAccountId = res.MasterPathAccountId;
                }

                if (responseParameter.Merchant.WalletAccountId != null) responseParameter.MerchantWalletAccount = WalletAccountDBHelper.GetWalletAccountById(responseParameter.Merchant.WalletAccountId.GetValueOrDefault());

                if (responseParameter.Merchant.TransactionLimitId != null)
                {
                    responseParameter.MerchantTransactionLimit = TransactionLimitDBHelper.GetTransactionLimit(responseParameter.Merchant.TransactionLimitId.GetValueOrDefault());
                }

                if (responseParameter.Merchant.mVisaAccountId != null) responseParameter.MerchantmVisaAccount = mVisaAccountDBHelper.GetmVisaAccount(responseParameter.Merchant.mVisaAccountId.GetValueOrDefault());
                if (responseParameter.Merchant.MasterPathAccountId != null) responseParameter.MerchantMasterPathAccount = MasterVisaAccountDBHelper.GetMasterVisaAccount(responseParameter.Merchant.MasterPathAccountId.GetValueOrDefault());
                if (responseParameter.Merchant.AggregatorAccountId != null) responseParameter.MerchantAggregatorAccount = AggregatorAccountDBHelper.GetAggregatorAccount(responseParameter.Merchant.AggregatorAccountId.GetValueOrDefault());
                if (responseParameter.Merchant.SettlementId != null)
                {
                    responseParameter.MerchantSettlementAccount = MerchantSettlementDBHelper.GetMerchantSettlement(responseParameter.Merchant.SettlementId.GetValueOrDefault());
                    responseParameter.MerchantMDRListData = MerchantMDRDBHelper.GetMerchantMDRByMerchantSettlementId(responseParameter.Merchant.SettlementId.Value);
                    responseParameter.MerchantMDRExceptionalList = MerchantMDRExpTemplateDBHelper.GetMerchantMDRExpTemplateByMerchantSettlementId(responseParameter.Merchant.SettlementId.Value);
                    var bankMDRExp = SysConfigurationManager.GetBankMDRExp(responseParameter.Merchant.BankId.GetValueOrDefault());
                    // The bank MDR flag is true only when the parameter exists and its value
                    // equals TRUE ignoring case, e.g. "true" or "True".
                    responseParameter.IsBankMDRExp = bankMDRExp != null && bankMDRExp.ParamValue.ToUpper() == "TRUE";
                }

                if (responseParameter.Merchant.BankId != null)
                {
                    var bankConfiguartion = CacheManager.Instance.GetBankConfiguration(responseParameter.Merchant.BankId.GetValueOrDefault());
                    responseParameter.IsBankDomesticRoute = bankConfiguartion.DomesticRoute;
                }
                if (responseParameter.Merchant.IsSVAAccount)
                {
                    var amsBalance = AMSBalanceDBHelper.GetMerchantAMSBalance(responseParameter.Merchant.MerchantRefId);
                    if (amsBalance != null && amsBalance.MaxBalanceLimit != null)
                    {
                        // The stored limit is converted using the decimal fraction of the bank's
                        // default currency, whose id is read from the default currency parameter;
                        // the limit is set only when a balance row and a limit both exist.
                        int decimalFraction = CurrencyManagement.GetDecimalFraction(Convert.ToInt32(SysConfigurationManager.GetDefaultCurrency(responseParameter.Merchant.BankId.Value).ParamValue));
                        responseParameter.MaxBalanceLimit = AmountConverter.ConvertFromPiaster(amsBalance.MaxBalanceLimit, decimalFraction);
                    }

                }

                responseParameter.MerchantDocuments = MerchantDocumentsDBHelper.GetAllMerchantDocuments(responseParameter.Merchant.MerchantRefId);

                var pipeline = ApprovalPipelineDBHelper.GetApprovalPipelineByMagicField(responseParameter.Merchant.MerchantRefId.ToString(), responseParameter.Merchant.BankId.GetValueOrDefault(), (int)PipelineOperations.Merchant);
                // The merchant counts as locked only while a merchant pipeline entry for its
                // reference id is Waiting or Deferred; no entry, or any other status, leaves it
                // unlocked.
                responseParameter.IsLockForPipelineApproval = (pipeline == null || (pipeline.Status != (int)PipelineStatus.Waiting && pipeline.Status != (int)PipelineStatus.Deferred)) ? false : true;
            }
            responseParameter.Success = SuccessEnum.Success;
        }

        #endregion

    }
}
