using System.Linq;
using AutoMapper;
using Common.DbPropertyLayer;
using Common.Message.Framework.core;
using SOLRANEX.DBHelper;

namespace Framework.Core
{
    /// <summary>
    /// The payment channels of a merchant: its channel flags and wallet, mVisa and gateway accounts (MiGS, MPGS,
    /// CyberSource, EPG), the notifications it and its aggregator get, and whether its bank is active. The merchant's
    /// own accounts support its services.
    /// </summary>
    public class FetchMerchantChannel : SOLRANEXOperationBase<FetchMerchantChannelReq, FetchMerchantChannelRes>
    {
        private static readonly IMapper Mapper = new MapperConfiguration(c => c.CreateMap<Merchant, FetchMerchantChannelRes>()).CreateMapper();

        protected override void Execute(FetchMerchantChannelReq requestParameter, FetchMerchantChannelRes responseParameter)
        {
            Merchant merchant = requestParameter.Merchant;
            if (merchant == null && requestParameter.MerchantRefId.HasValue)
                merchant = MerchantDBHelper.GetMerchant(requestParameter.MerchantRefId.Value);
            if (merchant == null && requestParameter.MerchantId.HasValue)
                merchant = MerchantDBHelper.GetMerchantByMerchantId(requestParameter.MerchantId.Value);
            if (merchant == null)
                return;

            Mapper.Map(merchant, responseParameter);
            long bankId = merchant.BankId.GetValueOrDefault();
            responseParameter.IsAllowCard = merchant.IsMeeza || merchant.IsMIGS || merchant.IsMPGS || merchant.IsCyberSource || merchant.IsNPG;
            responseParameter.IsAllowTahweel = merchant.IsTahweel && merchant.WalletAccountId.HasValue;
            responseParameter.IsAllowmVisa = merchant.IsmVisa && merchant.mVisaAccountId.HasValue;
            responseParameter.IsAllowPoint = merchant.TouchPointAccountId.HasValue;
            responseParameter.MerchantRefIdForSupportServices = merchant.MerchantRefId;
            responseParameter.MerchantIdForSupportServices = merchant.MerchantId;
            responseParameter.MerchantAcqIdForSupportServices = merchant.AcquirerId;
            responseParameter.MiGSAccountId = MiGSAccountDBHelper.GetMiGSAccountByMerchantRefId(merchant.MerchantRefId, bankId);
            responseParameter.MPGSAccountId = MPGSAccountDBHelper.GetMPGSAccountByMerchantRefId(merchant.MerchantRefId, bankId);
            responseParameter.CyberSourceAccountId = CyberSourceAccountDBHelper.GetCyberSourceAccountByMerchantRefId(merchant.MerchantRefId, bankId);

            if (merchant.AggregatorId.HasValue)
            {
                Merchant aggregator = MerchantDBHelper.GetMerchant(merchant.AggregatorId.Value);
                responseParameter.AggNotifyURL = aggregator?.NotifyURL;
                responseParameter.AggNotifySecretKey = aggregator?.NotifySecretKey;
            }
            Bank bank = bankId > 0 ? BankDBHelper.GetBank(bankId) : null;
            responseParameter.IsBankActive = bank != null && bank.IsActive;
        }
    }
}
