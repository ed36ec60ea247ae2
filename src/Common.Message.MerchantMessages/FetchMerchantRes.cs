/*
 * Full merchant profile returned by a fetch: the Merchant record, wallet and transaction limit, an
 * account object for each payment channel, settlement, MDR and exceptional MDR lists, documents
 * and bank-level flags. MiGS, MPGS and CyberSource accounts come as lists, while the other
 * channels are single objects that may be null. Several members match SaveMerchantReq by type but
 * not by name, so code that copies a fetched profile into a save request has to map them one by
 * one.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class FetchMerchantRes : TransformResponseBase
    {
        [DataMember]
        public Merchant Merchant { get; set; }
        [DataMember]
        public WalletAccount MerchantWalletAccount { get; set; }
        [DataMember]
        public TransactionLimit MerchantTransactionLimit { get; set; }
        [DataMember]
        public List<MiGSAccountVM> MerchantMiGSAccount { get; set; }
        [DataMember]
        public List<MPGSAccountVM> MerchantMPGSAccount { get; set; }
        [DataMember]
        public List<CyberSourceAccountVM> MerchantCyberSourceAccount { get; set; }
        [DataMember]
        public ApplePayAccount ApplePayAccount { get; set; }
        [DataMember]
        public TouchPointAccount MerchantTouchPointAccount { get; set; }
        [DataMember]
        public BenefitAccount MerchantBenefitAccount { get; set; }
        [DataMember]
        public EPGAccount MerchantEPGAccount { get; set; }
        [DataMember]
        public mVisaAccount MerchantmVisaAccount { get; set; }
        /// <summary>
        /// Named MerchantMasterPathAccount here but MerchantMasterPassAccount in SaveMerchantReq,
        /// and both are typed MasterVisaAccount.
        /// </summary>
        [DataMember]
        public MasterVisaAccount MerchantMasterPathAccount { get; set; }
        [DataMember]
        public AggregatorAccount MerchantAggregatorAccount { get; set; }
        /// <summary>
        /// MerchantSettlementAccount here corresponds to MerchantSettlementData in SaveMerchantReq.
        /// </summary>
        [DataMember]
        public MerchantSettlement MerchantSettlementAccount { get; set; }
        [DataMember]
        public List<MerchantMDR> MerchantMDRListData { get; set; }
        /// <summary>
        /// Typed List&lt;MerchantMDRExpTemplate&gt;, whereas SaveMerchantReq sends both a
        /// MerchantMDRExpTemplate list and a separate List&lt;MerchantMDRExceptionalVM&gt;.
        /// </summary>
        [DataMember]
        public List<MerchantMDRExpTemplate> MerchantMDRExceptionalList { get; set; }
        /// <summary>
        /// Nullable, unlike the bank flags below, which default to false.
        /// </summary>
        [DataMember]
        public bool? IsBankMDRExp { get; set; }
        [DataMember]
        public bool IsBankDomesticRoute { get; set; }
        [DataMember]
        public decimal? MaxBalanceLimit { get; set; }
        [DataMember]
        public List<MerchantDocuments> MerchantDocuments { get; set; }
        [DataMember]
        public string SubMerchantIds { get; set; }
        [DataMember]
        public UPGAccountData UPGAccountData { get; set; }
        [DataMember]
        public bool IsBankPrivoraPay { get; set; }
        [DataMember]
        public string QRLinkURL { get; set; }
        [DataMember]
        public MomoPayAccount MomoPayAccount { get; set; }
        [DataMember]
        public TokenizationAccount TokenizationAccount { get; set; }
    }
}
