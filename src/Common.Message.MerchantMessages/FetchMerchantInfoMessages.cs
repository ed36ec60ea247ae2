/*
 * Request and response contracts for reading bank-level code lists and exceptional MDR templates.
 * Each class is a serializable message built on TransformRequestBase or TransformResponseBase.
 * DataContractSerializer writes only properties marked [DataMember], so a property without that
 * attribute would not be sent.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{


    [DataContract]
    public class GetAllBraroNiaCodeRes : TransformResponseBase
    {
        /// <summary>
        /// Holds one GetBraroNiaCodeRes per entry, so every nested item carries its own inherited
        /// response fields, while the bank name and logo are set once here.
        /// </summary>
        [DataMember]
        public List<GetBraroNiaCodeRes> ListBraroNiaCode { get; set; }
        
        [DataMember]
        public string BankName { get; set; }

         [DataMember]
        public string BankLogo { get; set; }
        [DataMember]
        public string BankLogoFormat { get; set; }


    }

    [DataContract]
    public class GetMerchantMDRExceptionalAvailableFromBankReq : TransformRequestBase
    {
        [DataMember()]
        public long BankId { get; set; }

        /// <summary>
        /// MerchantId is a decimal here, but GetBraroNiaCodeRes returns it as a string, so passing
        /// it between the two needs formatting and parsing.
        /// </summary>
        [DataMember()]
        public virtual decimal MerchantId { get; set; }

        [DataMember()]
        public virtual int MerchantCategoryCodeId { get; set; }
    }

    [DataContract]
    public class GetMerchantMDRExceptionalAvailableFromBankRes : TransformResponseBase
    {
        [DataMember()]
        public List<MerchantMDRExpTemplate> MerchantMDRExceptionalAvailableList { get; set; }        
    }

    [DataContract]
    public class GetMerchantMDRExceptionalReq : TransformRequestBase
    {      
        [DataMember()]
        public virtual decimal MerchantId { get; set; }

        [DataMember()]
        public virtual int MerchantSettlementId { get; set; }

        /// <summary>
        /// Nullable, so a caller can leave the terminal type unset, which is distinct from sending
        /// zero.
        /// </summary>
        [DataMember()]
        public virtual Int32? TerminalTypeId { get; set; }
    }

    [DataContract]
    public class GetMerchantMDRExceptionalRes : TransformResponseBase
    {
        [DataMember()]
        public virtual List<MerchantMDRExpTemplate> MerchantMDRExpTemplateList { get; set; }
    }
}
