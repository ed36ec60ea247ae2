/*
 * Save request carrying a whole merchant profile: the Merchant record, wallet, per-channel
 * accounts, transaction limit, settlement, MDR lists, documents, and the merchant user's full
 * name, user name and email. MiGS, CyberSource and MPGS accounts are lists, and the other channels
 * are single objects. It mirrors FetchMerchantRes with some members renamed, and adds maker
 * fields, a logo path and two acquirer ids.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SaveMerchantReq : TransformRequestBase
    {
        [DataMember]
        public Merchant Merchant { get; set; }
        [DataMember]
        public WalletAccount MerchantWalletAccount { get; set; }
        [DataMember]
        public List<MiGSAccountVM> MerchantMiGSAccount { get; set; }
        [DataMember]
        public List<CyberSourceAccountVM> MerchantCyberSourceAccount { get; set; }
        [DataMember]
        public List<MPGSAccountVM> MerchantMPGSAccount { get; set; }
        [DataMember]
        public mVisaAccount MerchantmVisaAccount { get; set; }
        [DataMember]
        public MasterVisaAccount MerchantMasterPassAccount { get; set; }
        [DataMember]
        public TransactionLimit MerchantTransactionLimit { get; set; }
        [DataMember]
        public MerchantSettlement MerchantSettlementData { get; set; }
        [DataMember]
        public AggregatorAccount MerchantAggregatorAccount { get; set; }
        [DataMember]
        public List<MerchantMDR> MerchantMDRListData { get; set; }
        [DataMember]
        public string MerchantUserFullName { get; set; }
        [DataMember]
        public string MerchantUserName { get; set; }
        [DataMember]
        public string MerchantUserEmail { get; set; }
        [DataMember]
        public int? MerchantNotificationMethod { get; set; }
        /// <summary>
        /// Both exceptional MDR lists are virtual, so a derived request can override them, which
        /// the other members do not allow.
        /// </summary>
        [DataMember]
        public virtual List<MerchantMDRExpTemplate> MerchantMDRExpTemplate { get; set; }
        /// <summary>
        /// Typed MerchantMDRExceptionalVM, while FetchMerchantRes returns exceptional MDR data only
        /// as MerchantMDRExpTemplate.
        /// </summary>
        [DataMember]
        public virtual List<MerchantMDRExceptionalVM> MerchantMDRExceptional { get; set; }
        [DataMember]
        public decimal? MaxBalanceLimit { get; set; }
        [DataMember]
        public List<MerchantDocuments> MerchantDocuments { get; set; }
        [DataMember]
        public long? BulkMerchantMasterId { get; set; }
        /// <summary>
        /// ApplePayAccount keeps its name in FetchMerchantRes, while BenefitAccount,
        /// TouchPointAccount and EPGAccount appear there as MerchantBenefitAccount,
        /// MerchantTouchPointAccount and MerchantEPGAccount.
        /// </summary>
        [DataMember]
        public ApplePayAccount ApplePayAccount { get; set; }
        [DataMember]
        public BenefitAccount BenefitAccount { get; set; }
        [DataMember]
        public TouchPointAccount TouchPointAccount { get; set; }
        [DataMember]
        public UPGAccountData UPGAccountData { get; set; }
        [DataMember]
        public EPGAccount EPGAccount { get; set; }
        /// <summary>
        /// CreatedUserID and MakerDate are nullable, so a request may leave them unset.
        /// </summary>
        [DataMember]
        public int? CreatedUserID { get; set; }
        [DataMember]
        public DateTime? MakerDate { get; set; }
        [DataMember]
        public string LogoPath { get; set; }
        [DataMember]
        public MomoPayAccount MomoPayAccount { get; set; }
        [DataMember]
        public TokenizationAccount TokenizationAccount { get; set; }
        /// <summary>
        /// Two string acquirer ids, one for Vpos and one for Web, matching the Vpos and Web
        /// terminal fields in SaveMerchantRes.
        /// </summary>
        [DataMember]
        public string VposAcquirerId { get; set; }
        [DataMember]
        public string WebAcquirerId { get; set; }
    }
}
