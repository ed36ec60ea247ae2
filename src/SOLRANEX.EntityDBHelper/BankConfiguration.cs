/*
 * Carries one bank's settings as plain properties: flags for the Ecommerce, POS and DigQR channels
 * and their sub-options, acquirer codes, host order strings, host reference numbers, lightbox
 * colours and a logo, and assorted feature switches. There is no logic here, and each value is
 * read and written as stored. Flags mix bool and Nullable<bool>, so code that tests the nullable
 * ones must handle a missing value as well as true and false.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BankConfiguration
    {
        public long Id { get; set; }
        public long BankId { get; set; }
        public bool IsEcommerce { get; set; }
        /// <summary>
        /// Unlike IsEcommerce, these sub-flags are nullable, so null is a third state apart from
        /// false; compare with == true, since reading .Value on null throws.
        /// </summary>
        public Nullable<bool> IsEcommerce_NPS { get; set; }
        public Nullable<bool> IsEcommerce_ICS { get; set; }
        public bool Ecommerce_ICS_IsMiGS { get; set; }
        public bool Ecommerce_ICS_IsBankHost { get; set; }
        public bool IsPos { get; set; }
        public Nullable<bool> IsPos_NPS { get; set; }
        public Nullable<bool> IsPos_ICS { get; set; }
        public bool Pos_ICS_IsMiGS { get; set; }
        public bool Pos_ICS_IsBankHost { get; set; }
        public bool IsDigQR { get; set; }
        public Nullable<bool> DigQR_IsTahweel { get; set; }
        public Nullable<bool> DigQR_IsmVisa { get; set; }
        public Nullable<bool> DigQR_IsMasterPath { get; set; }
        public Nullable<System.DateTime> InsertionDate { get; set; }
        public Nullable<System.DateTime> UpdateDate { get; set; }
        public string Ecommerce_HostOrder { get; set; }
        public string POS_HostOrder { get; set; }
        public string NPSECommerceAcquirerCode { get; set; }
        public Nullable<bool> ISBinOnus { get; set; }
        public string NPSPOSAcquirerCode { get; set; }
        public bool DomesticRoute { get; set; }
        public string mVisaBin { get; set; }
        /// <summary>
        /// Typed as Nullable&lt;long&gt; despite the Is prefix, so any number can be stored here,
        /// not only 0 or 1.
        /// </summary>
        public Nullable<long> IsDisputeEnabled { get; set; }
        public Nullable<bool> IsMerchantApp { get; set; }
        public Nullable<bool> IsMobileSDK { get; set; }
        public string LightBoxTopBarColor { get; set; }
        public string LightBoxButtonPayColor { get; set; }
        public bool AutoResetPassword { get; set; }
        public string SupportTicketEmail { get; set; }
        public Nullable<bool> VPOSEnabled { get; set; }
        public bool PrivoraPay { get; set; }
        public Nullable<int> HostRefIdForPoints { get; set; }
        public bool IsApplePay { get; set; }
        public string DomainNames { get; set; }
        public string PartnerMerchantName { get; set; }
        public string EncryptTo { get; set; }
        public Nullable<int> HostRefIdForNotification { get; set; }
        public bool IgnoreDMCardPresent { get; set; }
        public bool IgnoreDMCardNotPresent { get; set; }
        public string mVisaAcquirerCode { get; set; }
        public Nullable<bool> IsBenefit { get; set; }
        /// <summary>
        /// Raw logo bytes; null when none is set. The property hands back the same array reference
        /// it was given.
        /// </summary>
        public byte[] LightBoxLogo { get; set; }
        public Nullable<bool> IsEcommerce_NPG { get; set; }
        public string NPGECommerceAcquirerCode { get; set; }
        public bool IsRegisterMerchantWithoutApprovalPipeline { get; set; }
        public Nullable<bool> IsPayShield { get; set; }
        public bool AllowSendEmailUsingSMTP { get; set; }
        public string C2PconsumerKey { get; set; }
        public bool IsClick2Pay { get; set; }
        public string OrganizationId { get; set; }
        public Nullable<bool> EnableMomoQRGenerator { get; set; }
        public string USSD { get; set; }
    
        /// <summary>
        /// This reference sits beside BankId, and nothing in this class keeps the two in step.
        /// </summary>
        public virtual Bank Bank { get; set; }
    }
}
