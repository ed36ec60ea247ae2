/*
 * Finds a merchant from the request by trying, in order, a Merchant object already given, its
 * reference id and then its merchant id, and fails with a business error when none finds one. It
 * then picks the merchant whose card setup applies. That is the aggregator when the merchant is
 * settled by it and the aggregator record exists; otherwise it is the merchant itself. Wallet,
 * mVisa and notification fields come from the merchant, and card fields from that chosen one. Card
 * gateway accounts are looked up by the chosen merchant's reference id and bank.
 */
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.Framework.core;
using SOLRANEX.DBHelper;

namespace Framework.Core
{
    /// <summary>
    /// The channels of a merchant (by the merchant given, its reference id or its merchant id): its wallet, mVisa and
    /// card accounts, notification addresses and card flags. A sub-merchant that its aggregator settles takes its card
    /// accounts ("support services") from the aggregator; a sub-merchant's aggregator is notified too (AggNotify*).
    /// </summary>
    public class FetchMerchantChannel : SOLRANEXOperationBase<FetchMerchantChannelReq, FetchMerchantChannelRes>
    {
        protected override void Execute(FetchMerchantChannelReq requestParameter, FetchMerchantChannelRes responseParameter)
        {
            Merchant merchant = requestParameter.Merchant;
            // Each lookup runs only while nothing has been found, so a given Merchant wins over
            // MerchantRefId, which wins over MerchantId. An absent id is skipped.
            if (merchant == null && requestParameter.MerchantRefId.HasValue)
                merchant = MerchantDBHelper.GetMerchant(requestParameter.MerchantRefId.Value);
            if (merchant == null && requestParameter.MerchantId.HasValue)
                merchant = MerchantDBHelper.GetMerchantByMerchantId(requestParameter.MerchantId.Value);
            if (merchant == null)
                throw new SOLRANEXBusinessException(Common.Constants.MwServerConstants.MerchantNotExistsError);

            // When AggregatorId names no record, the aggregator is null. The AggNotify fields then
            // stay null and support falls back to the merchant itself.
            Merchant aggregator = merchant.AggregatorId.HasValue ? MerchantDBHelper.GetMerchant(merchant.AggregatorId.Value) : null;
            Merchant support = merchant.IsSettledByAggregator && aggregator != null ? aggregator : merchant;
            // A support merchant with no BankId passes bank 0 to the three account lookups below.
            long bankId = support.BankId.GetValueOrDefault();

            responseParameter.MerchantName = merchant.MerchantName;
            responseParameter.Address1 = merchant.Address1;
            responseParameter.CategoryCodeId = merchant.CategoryCodeId;
            responseParameter.StateId = merchant.StateId;
            responseParameter.CountryId = merchant.CountryId;
            responseParameter.NotifyURL = merchant.NotifyURL;
            responseParameter.NotifySecretKey = merchant.NotifySecretKey;
            responseParameter.AggNotifyURL = aggregator?.NotifyURL;
            responseParameter.AggNotifySecretKey = aggregator?.NotifySecretKey;
            responseParameter.IsTahweel = merchant.IsTahweel;
            responseParameter.IsmVisa = merchant.IsmVisa;
            responseParameter.WalletAccountId = merchant.WalletAccountId;
            responseParameter.mVisaAccountId = merchant.mVisaAccountId;
            responseParameter.MasterPathAccountId = merchant.MasterPathAccountId;
            // Each flag needs both the switch and its account. For example, IsTahweel true with no
            // WalletAccountId gives IsAllowTahweel false.
            responseParameter.IsAllowTahweel = merchant.IsTahweel && merchant.WalletAccountId.HasValue;
            responseParameter.IsAllowmVisa = merchant.IsmVisa && merchant.mVisaAccountId.HasValue;

            responseParameter.MerchantRefIdForSupportServices = support.MerchantRefId;
            responseParameter.MerchantIdForSupportServices = support.MerchantId;
            responseParameter.MerchantAcqIdForSupportServices = support.AcquirerId;
            responseParameter.EPGAccountId = support.EPGAccountId;
            responseParameter.Enforce3DSecure = support.Enforce3DSecure;
            responseParameter.AmountEnforce3DS = support.AmountEnforce3DS;
            responseParameter.IsAuthCaptureMPGS = support.IsAuthCaptureMPGS;
            responseParameter.IsAuthCaptureEPG = support.IsAuthCaptureEPG;
            responseParameter.IsPresentment = support.IsPresentment;
            responseParameter.MiGSAccountId = MiGSAccountDBHelper.GetMiGSAccountByMerchantRefId(support.MerchantRefId, bankId);
            responseParameter.MPGSAccountId = MPGSAccountDBHelper.GetMPGSAccountByMerchantRefId(support.MerchantRefId, bankId);
            responseParameter.CyberSourceAccountId = CyberSourceAccountDBHelper.GetCyberSourceAccountByMerchantRefId(support.MerchantRefId, bankId);
            // Card is allowed when the three lookups return at least one account between them, or
            // the support merchant has an EPG account. For example, 0 MiGS, 1 MPGS and 0
            // CyberSource accounts gives true.
            responseParameter.IsAllowCard = responseParameter.MiGSAccountId.Count + responseParameter.MPGSAccountId.Count
                + responseParameter.CyberSourceAccountId.Count > 0 || support.EPGAccountId.HasValue;
        }
    }
}
