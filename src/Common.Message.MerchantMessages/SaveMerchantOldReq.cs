/*
 * Bundles everything needed to save a merchant in one request: the MerchantOld record, a separate
 * account object for each payment channel, transaction limits, settlement data, MDR rows and
 * exception templates, documents, the merchant user's details, a creating user and a logo path.
 * Each channel account is its own reference-typed member, so any of them can be left null
 * independently of the others.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;



namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SaveMerchantOldReq:TransformRequestBase
    {
        [DataMember]
        public MerchantOld Merchant { get; set; }
       
        [DataMember]
        public WalletAccount MerchantWalletAccount { get; set; }

       
        [DataMember]
        public MiGSAccount MerchantMiGSAccount { get; set; }

        [DataMember]
        public MPGSAccount MerchantMPGSAccount { get; set; }

        [DataMember]
        public Common.DbPropertyLayer.mVisaAccount MerchantmVisaAccount { get; set; }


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

        /// <summary>
        /// The merchant user is described by three flat strings and an optional notification method
        /// rather than by a nested object.
        /// </summary>
        [DataMember]
        public string MerchantUserFullName { get; set; }

        [DataMember]
        public string MerchantUserName { get; set; }

        [DataMember]
        public string MerchantUserEmail { get; set; }

        [DataMember]
        public int? MerchantNotificationMethod { get; set; }
        
        /// <summary>
        /// These two list members are virtual, so a derived class can override them.
        /// </summary>
        [DataMember]
        public virtual List<MerchantMDRExpTemplate> MerchantMDRExpTemplate { get; set; }
        [DataMember]
        public virtual List<MerchantMDRExceptionalVM> MerchantMDRExceptional { get; set; }
        [DataMember]
        public decimal? MaxBalanceLimit { get; set; }

        [DataMember]
        public List<MerchantDocuments> MerchantDocuments { get; set; }




        [DataMember]
        public long? BulkMerchantMasterId { get; set; }
        #region Cybersource
        [DataMember]
        public CyberSourceAccount CyberSourceAccount { get; set; }
        #endregion

        #region TouchPoint
        [DataMember]
        public TouchPointAccount TouchPointAccount { get; set; }


        #endregion


        #region UPG

        [DataMember]
        public UPGAccountData UPGAccountData { get; set; }
        #endregion

        #region EPG

        [DataMember]
        public EPGAccount EPGAccount { get; set; }
        #endregion

        /// <summary>
        /// CreatedUserID is nullable, so the creating user may be left unset.
        /// </summary>
        [DataMember]
        public int? CreatedUserID { get; set; }

        /// <summary>
        /// LogoPath holds a path string, not image bytes.
        /// </summary>
        [DataMember]
        public string LogoPath { get; set; }
    }

}
