/*
 * Returns a merchant with its linked accounts, transaction limit, settlement, MDR rates and
 * exceptions, and documents. Each account object is its own DataMember and stays null unless the
 * producer fills it, so readers check each one before use.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.PrivoraBill;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class FetchMerchantRes : PrivoraBillResponseBase
    {
        [DataMember]
        public Merchant Merchant { get; set; }
        [DataMember]
        public WalletAccount MerchantWalletAccount { get; set; }
        [DataMember]
        public TransactionLimit MerchantTransactionLimit { get; set; }
        [DataMember]
        public MiGSAccount MerchantMiGSAccount { get; set; }
        [DataMember]
        public MPGSAccount MerchantMPGSAccount { get; set; }
        [DataMember]
        public mVisaAccount MerchantmVisaAccount { get; set; }
        [DataMember]
        public MasterVisaAccount MerchantMasterPathAccount { get; set; }
        [DataMember]
        public AggregatorAccount MerchantAggregatorAccount { get; set; }
        [DataMember]
        public MerchantSettlement MerchantSettlementAccount { get; set; }
        [DataMember]
        public List<MerchantMDR> MerchantMDRListData { get; set; }
        [DataMember]
        public List<MerchantMDRExpTemplate> MerchantMDRExceptionalList { get; set; }
        /// <summary>
        /// IsBankMDRExp is nullable and can be left null, while IsBankDomesticRoute is a plain bool
        /// that reads false when unset.
        /// </summary>
        [DataMember]
        public bool? IsBankMDRExp { get; set; }
        [DataMember]
        public bool IsBankDomesticRoute { get; set; }
        /// <summary>
        /// MaxBalanceLimit is a nullable decimal, so an unset value arrives as null rather than 0.
        /// </summary>
        [DataMember]
        public decimal? MaxBalanceLimit { get; set; }
        [DataMember]
        public List<MerchantDocuments> MerchantDocuments { get; set; }
    }
}
