/*
 * Carries merchant search results as a standalone class that does not derive from Merchant. It
 * repeats some Merchant fields and adds settlement, identification, approval, deletion and default
 * terminal details plus a TotalCount. IsMDRExp, IsPayLink, IsSVAAccount and IsSettledByAggregator
 * are nullable bools here, so a row may leave them unset. None of its strings carry validation
 * attributes.
 */
namespace Common.DbPropertyLayer
{
    using System;

    public class SearchMerchant
    {
        public virtual int TotalCount { get; set; }
        /// <summary>
        /// MerchantId is a decimal as in Merchant, and ParentMerchantID, AggregatorMerchantId and
        /// the default terminal ids are nullable decimals too. MerchantBalance keeps its MerchantId
        /// as a string.
        /// </summary>
        public virtual decimal MerchantId { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual string Address1 { get; set; }
        public virtual string CategoryCodeName { get; set; }
        public virtual long? WalletAccountId { get; set; }
        public virtual bool? IsMDRExp { get; set; }
        public virtual string Address2 { get; set; }
        public virtual bool? IsPayLink { get; set; }
        public virtual DateTime? CreationDate { get; set; }
        public virtual DateTime? LastUpdateDate { get; set; }
        public virtual string AcquirerId { get; set; }
        public virtual int Terminals { get; set; }
        public virtual bool IsmVisa { get; set; }
        public virtual bool? IsSVAAccount { get; set; }
        public virtual bool IsMeeza { get; set; }
        public virtual bool IsDeleted { get; set; }
        public virtual string MerchantSecureKey { get; set; }
        public virtual bool? IsSettledByAggregator { get; set; }
        public virtual long? mVisaAccountId { get; set; }
        public virtual bool IsAggregator { get; set; }
        public virtual int? AggregatorId { get; set; }
        public virtual string ContactPersonName { get; set; }
        public virtual string ContactPersonPhone { get; set; }
        public virtual string ContactPersonNationalId { get; set; }
        public virtual bool IsTerminalsActive { get; set; }
        public virtual double? Lang { get; set; }
        public virtual double? Lat { get; set; }
        public virtual bool IsTahweel { get; set; }
        public virtual int? CategoryCodeId { get; set; }
        /// <summary>
        /// The fields from here to the end have no counterpart in Merchant, and SettDuration,
        /// SettAccountType and IdentificationType are nullable ints.
        /// </summary>
        public virtual string CountryStateName { get; set; }           
        public virtual string SettCurrency { get; set; }              
        public virtual int? SettDuration { get; set; }                
        public virtual string SettCountry { get; set; }              
        public virtual int? SettAccountType { get; set; }              
        public virtual string Email { get; set; }                      
        public virtual string SettBankAccNumber { get; set; }          
        public virtual string WalletMobileNumber { get; set; }         
        public virtual int? IdentificationType { get; set; }              
        public virtual string IdentificationNumber { get; set; }      
        public virtual string NationalId { get; set; }                 
        public virtual bool IsRegMDR { get; set; }                  
        public virtual string UserCreate { get; set; }               
        public virtual decimal? ParentMerchantID { get; set; }         
        public virtual decimal? AggregatorMerchantId { get; set; }                 
        public virtual string ApprovedBy { get; set; }
        public virtual string DeletionUserName { get; set; }
        /// <summary>
        /// DeletionUserName and DeletionDate sit beside IsDeleted, so a row can also carry who
        /// deleted it and when, and both may be null.
        /// </summary>
        public virtual DateTime? DeletionDate { get; set; }            
        public virtual decimal? DefaultWebTerminalID { get; set; }     
        public virtual decimal? DefaultDQRTerminalID { get; set; }     
        public virtual string CyberSourceMID { get; set; }
        public virtual string GovernorateName { get; set; }            
        public virtual string IssuancePlaceOfficeName { get; set; }
    }
}
