/*
 * Holds one bank's feature switches and settings, linked to the bank by BankId. It covers
 * e-commerce, POS and DigQR enablement with per-route sub-flags, host order strings, acquirer
 * codes, lightbox colours and logo, host references for points and notifications, and other
 * feature toggles. The constructor is empty, so every bool starts false, strings and the logo
 * bytes start null and nullable ints and dates start without a value.
 */
using Common.Constants;
using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class BankConfiguration
    {
        public virtual long Id { get; set; }
        public virtual long BankId { get; set; }
        /// <summary>
        /// IsEcommerce groups with the _NPS, _ICS and _NPG flags, and _ICS splits further into MiGS
        /// or bank host; the class does not tie the sub-flags to IsEcommerce, so any combination
        /// can be stored.
        /// </summary>
        public virtual bool IsEcommerce { get; set; }
        public virtual bool IsEcommerce_NPS { get; set; }
        public virtual bool IsEcommerce_ICS { get; set; }
        public virtual bool Ecommerce_ICS_IsMiGS { get; set; }
        public virtual bool Ecommerce_ICS_IsBankHost { get; set; }
        /// <summary>
        /// Same layout as the e-commerce flags: a group flag, NPS and ICS routes, and a MiGS or
        /// bank-host choice under ICS.
        /// </summary>
        public virtual bool IsPos { get; set; }
        public virtual bool IsPos_NPS { get; set; }
        public virtual bool IsPos_ICS { get; set; }
        public virtual bool Pos_ICS_IsMiGS { get; set; }
        public virtual bool Pos_ICS_IsBankHost { get; set; }
        /// <summary>
        /// DigQR has one group flag and three route flags below it, which are stored independently.
        /// </summary>
        public virtual bool IsDigQR { get; set; }
        public virtual bool DigQR_IsTahweel { get; set; }
        public virtual bool DigQR_IsmVisa { get; set; }
        public virtual bool DigQR_IsMasterPath { get; set; }
        public virtual Nullable<System.DateTime> InsertionDate { get; set; }
        public virtual Nullable<System.DateTime> UpdateDate { get; set; }
        /// <summary>
        /// Host order strings for e-commerce and POS are kept as free text; this class does not
        /// parse them.
        /// </summary>
        public virtual string Ecommerce_HostOrder { get; set; }
        public virtual string POS_HostOrder { get; set; }
        public virtual string NPSECommerceAcquirerCode { get; set; }


        public virtual bool ISBinOnus { get; set; }
        public virtual string NPSPOSAcquirerCode { get; set; }
        public virtual bool DomesticRoute { get; set; }
        public virtual string mVisaBin { get; set; }
        public virtual bool IsDisputeEnabled { get; set; }
        public virtual bool IsMerchantApp { get; set; }

        public virtual bool IsMobileSDK { get; set; }
        public virtual string LightBoxTopBarColor { get; set; }
        public virtual string LightBoxButtonPayColor { get; set; }
        public virtual bool AutoResetPassword { get; set; }
        public virtual string SupportTicketEmail { get; set; }
        public virtual bool VPOSEnabled { get; set; }
        public virtual bool PrivoraPay { get; set; }
        /// <summary>
        /// Nullable, so a missing host reference stays distinct from a reference of 0; the same
        /// holds for HostRefIdForNotification.
        /// </summary>
        public virtual Nullable<int> HostRefIdForPoints { get; set; }
        public virtual bool IsApplePay { get; set; }
        public virtual string DomainNames { get; set; }
        public virtual string PartnerMerchantName { get; set; }
        public virtual string EncryptTo { get; set; }
        public virtual string mVisaAcquirerCode { get; set; }
        public virtual Nullable<int> HostRefIdForNotification { get; set; }
        public virtual bool IgnoreDMCardPresent { get; set; }
        public virtual bool IgnoreDMCardNotPresent { get; set; }
        public virtual bool IsBenefit { get; set; }
        /// <summary>
        /// Raw image bytes, null when no logo is stored.
        /// </summary>
        public virtual byte[] LightBoxLogo { get; set; }
        public virtual bool IsEcommerce_NPG { get; set; }
        public virtual string NPGECommerceAcquirerCode { get; set; }
        
        public virtual bool IsRegisterMerchantWithoutApprovalPipeline { get; set; }

        public virtual bool IsPayShield { get; set; }

        public virtual bool AllowSendEmailUsingSMTP { get; set; }

        public virtual bool EnableMomoQRGenerator { get; set; }

        public virtual string USSD { get; set; }


        public BankConfiguration()
        {
        }
    }
}
