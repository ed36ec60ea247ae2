/*
 * Maps one merchant record: identity and names, addresses, bank and category links, many
 * payment-channel flags with their account keys, and settlement options. All validation here comes
 * from DataAnnotations attributes on string properties. RegularExpression patterns limit which
 * characters are allowed, and Phone checks the contact number. These attributes act only when
 * something runs them, such as the Validator class or model binding; setting a property checks
 * nothing. RegularExpressionAttribute treats null or empty strings as valid, so a blank value
 * passes every pattern here.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class MerchantOld
    {
        public virtual int MerchantRefId { get; set; }
        public virtual decimal MerchantId { get; set; }
        /// <summary>
        /// Allows one or more Latin letters, digits, spaces, periods, ampersands, colons,
        /// apostrophes, hyphens, at signs, backslashes and underscores; a name with a comma or
        /// parenthesis fails.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@\\\\_\\\\]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string MerchantName { get; set; }

        /// <summary>
        /// Requires a first run of ASCII digits or Arabic-block characters, with the Arabic-Indic
        /// digit ranges left out, then optional Arabic-block characters and separators. Latin
        /// letters fail anywhere, and an ASCII digit after a space fails because the second class
        /// has no 0-9.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^[0-9\\u0600-\\u065F\\u066A-\\u06EF\\u06FA-\\u06FF]+[\\u0600-\\u065F\\u066A-\\u06EF\\u06FA-\\u06FF-_\\. ]*$", ErrorMessage = "Invalid Characters")]
        public virtual string MerchantNameAr { get; set; }
        public virtual bool IsTerminalsActive { get; set; }
        /// <summary>
        /// Takes the MerchantName set and adds Arabic letters (U+0621 to U+064A) and Arabic-Indic
        /// digits (U+0660 to U+0669); a comma, as often written in addresses, is not in the set and
        /// fails.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@\\\\_\\\\\\u0621-\\u064A\\u0660-\\u0669]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string Address1 { get; set; }
        /// <summary>
        /// Uses exactly the pattern of Address1, so the two fields accept the same characters.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@\\\\_\\\\\\u0621-\\u064A\\u0660-\\u0669]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string Address2 { get; set; }
        public virtual byte[] Logo { get; set; }

        public virtual int? CategoryCodeId { get; set; }
        /// <summary>
        /// This is the narrower pattern used by several fields here: letters, digits, spaces,
        /// periods, ampersands, colons, apostrophes, hyphens and at signs, with no underscore or
        /// backslash, so "REF_01" fails while "REF-01" passes.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string ContractRefNo { get; set; }
        /// <summary>
        /// Lang and Lat are nullable doubles here, while Terminal keeps its Lang and Lat as
        /// strings, so values moved between the two must be converted.
        /// </summary>
        public virtual double? Lang { get; set; }
        public virtual double? Lat { get; set; }
        public virtual long? BankId { get; set; }
        /// <summary>
        /// AcquirerId follows the same narrow pattern as ContractRefNo.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string AcquirerId { get; set; }
        public virtual bool IsDeleted { get; set; }
        /// <summary>
        /// BankName and CategoryCodeName carry the narrow pattern even though BankId and
        /// CategoryCodeId sit on the same class; nothing here keeps the name and the key in step.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string BankName { get; set; }
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string CategoryCodeName { get; set; }
        public virtual int Terminals { get; set; }
        public virtual bool IsAlleRioEnabled { get; set; }
        /// <summary>
        /// Adds slash and backslash to the narrow set, so a scheme with a colon and path segments
        /// can pass, but a URL with a query string (? or =) or percent-encoding fails.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\/\\\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string NotifyURL { get; set; }
        public virtual long? WalletAccountId { get; set; }
        public virtual int? MerchantParentId { get; set; }
        public virtual bool IsInvoiceCloud { get; set; }
        public virtual bool Enforce3DSecure { get; set; }
       
        /// <summary>
        /// Each provider account key below may be null independently of the matching Is... flag;
        /// nothing in this class ties a flag to its key.
        /// </summary>
        public virtual long? MiGSAccountId { get; set; }
        public virtual long? MPGSAccountId { get; set; }
        public virtual long? MasterPathAccountId { get; set; }
        public virtual long? mVisaAccountId { get; set; }
        public virtual long? TransactionLimitId { get; set; }
        public virtual long? AggregatorAccountId { get; set; }
        public virtual long? CountryId { get; set; }
        public virtual long? StateId { get; set; }
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string CommercialRegNo { get; set; }
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@\\\\_\\\\\\u0621-\\u064A\\u0660-\\u0669]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string ContactPersonName { get; set; }
        /// <summary>
        /// Both attributes must pass. The pattern allows only digits and plus signs, so a value
        /// with a space or dash, such as "+20 100", fails whatever Phone allows, while "12+34"
        /// passes the pattern.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([0-9\\+]+)$", ErrorMessage = "Special characters are not allowed.")]
        [System.ComponentModel.DataAnnotations.Phone]
        public virtual string ContactPersonPhone { get; set; }
        /// <summary>
        /// ContactPersonNationalId has no pattern, unlike the contact fields around it, so any text
        /// is accepted.
        /// </summary>
        public virtual string ContactPersonNationalId { get; set; }
        public virtual int? SettlementId { get; set; }
        /// <summary>
        /// Nullable, so CanRefund has three states and a reader must handle null apart from false.
        /// </summary>
        public virtual bool? CanRefund { get; set; }
       
        
        public virtual bool IsmVisa { get; set; }
        public virtual bool IsTahweel { get; set; }
        /// <summary>
        /// Key values must also fit the narrow pattern, so a key containing +, / or = (common in
        /// Base64) fails validation.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string NotifySecretKey { get; set; }
        /// <summary>
        /// MerchantSecureKey uses the same narrow pattern, with the same limits as NotifySecretKey.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string MerchantSecureKey { get; set; }
        public virtual bool IsPayLink { get; set; }
        public virtual DateTime? CreationDate { get; set; }
        public virtual DateTime? LastUpdateDate { get; set; }
        public virtual bool IsMDRExp { get; set; }
        public virtual long? BankMDRTemplateId { get; set; }
        public virtual bool IsSVAAccount { get; set; }
        public virtual bool IsMeeza { get; set; }
        public virtual bool IsSingleMessageForMeeza { get; set; }
        public virtual bool IsAuthCapture { get; set; }
        public virtual bool IsAuthCaptureMPGS { get; set; }
        public virtual bool IsAuthCaptureOneShotMPGS { get; set; }
        /// <summary>
        /// TermsAndConditions has no pattern and holds free text; TermsAndConditionsEnabled is a
        /// separate flag that this class does not check against it.
        /// </summary>
        public virtual string TermsAndConditions { get; set; }
        public virtual bool TermsAndConditionsEnabled { get; set; }
        public virtual bool IsAggregator { get; set; }
        public virtual bool IsDeclineNot3DS { get; set; }
        public virtual int? AggregatorId { get; set; }
        public virtual bool IsMeezaPreAuth { get; set; }
        public virtual bool IsMIGS { get; set; }
        public virtual bool IsMPGS { get; set; }
        public virtual bool IsDomesticRoute { get; set; }
        public virtual bool IsR2PBulk { get; set; }
        public virtual bool IsSetmVisaBinRange { get; set; }
        public virtual long? BulkMerchantMasterId { get; set; }
        public virtual bool IsLBAnonymousSecureHash { get; set; }
        public virtual bool AllowCashOut { get; set; }
        public virtual bool AllowM2M { get; set; }
        public virtual bool AllowCashIn { get; set; }
        public virtual long? CyberSourceAccountId { get; set; }
        public virtual long? TouchPointAccountId { get; set; }
        public virtual bool IsAuthCaptureCyberSource { get; set; }
        public virtual bool IsCyberSource { get; set; }
        public virtual bool IsPresentment { get; set; }
        public virtual bool IsMerchantApp { get; set; }
        public virtual bool IsMobileSDK { get; set; }

        public virtual bool IsDocumentsReceived { get; set; }
        public virtual bool IsSettledByAggregator { get; set; }
        public virtual bool IsLBAnonymousSecureHashVersionTwo { get; set; }
        public virtual bool VPOSEnabled { get; set; }

        public virtual long? UPGAccountId { get; set; }
        public virtual bool IsUPG { get; set; }
        public virtual string MerchantPayLinkUrl { get; set; }
        public virtual bool IsEPG { get; set; }
        public virtual long? EPGAccountId { get; set; }
        public virtual bool IsAuthCaptureEPG { get; set; }
        public virtual bool PrivoraPay { get; set; }
        /// <summary>
        /// Manual Backend Settlement
        /// </summary>
        public virtual bool IsManualSettlement { get; set; }
        public virtual int? SubMerchnatSettledTypeId { get; set; }
        /// <summary>
        /// CreditorAccountNumber and CreditorBank carry no attributes, so any text passes
        /// validation.
        /// </summary>
        public virtual string CreditorAccountNumber { get; set; }
        public virtual string CreditorBank { get; set; }

        /// <summary>
        /// A nullable decimal kept apart from Enforce3DSecure; this class does not relate the two.
        /// </summary>
        public virtual decimal? AmountEnforce3DS { get; set; }
    }
}
