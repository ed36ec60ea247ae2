/*
 * Defines the merchant details response: identity and location, terminal data, a nested
 * BankConfiguration, sender settings, terms, and many independent feature and gateway flags.
 * Because it derives from CubeResponseBase rather than PayLinkResponseBase, it declares its own
 * Message, Success and Status members. All members use the default DataMember settings, so null
 * references are written as nil and false flags are sent explicitly.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class FetchMerchantDetailsRes : CubeResponseBase
    {
        [DataMember]
        public string MerchantName { get; set; }

        [DataMember]
        public string MerchantCategoryCode { get; set; }

        [DataMember]
        public string MerchantCity { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public string TerminalPublicKey { get; set; }

        [DataMember]
        public bool IsTahweel { get; set; }

        [DataMember]
        public bool IsCard { get; set; }

        [DataMember]
        public bool IsmVisa { get; set; }

        /// <summary>
        /// Nullable, so a terminal without a type is written as nil rather than as 0.
        /// </summary>
        [DataMember]
        public int? TerminalTypeId { get; set; }

        [DataMember]
        public string MerchantBankLogo { get; set; }

        /// <summary>
        /// Message, Success and Status are declared here because the base is CubeResponseBase;
        /// Status is a plain int with no enum behind it in this type.
        /// </summary>
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public int Status { get; set; }

        [DataMember]
        public bool IsPayLink { get; set; }
        [DataMember]
        public bool Enforce3DSecure { get; set; }
        /// <summary>
        /// A nested contract object; a null configuration is written as a nil element.
        /// </summary>
        [DataMember]
        public BankConfiguration BankConfiguration { get; set; }
        [DataMember]
        public string SMSSenderName { get; set; }
        [DataMember]
        public string EmailSenderAddress { get; set; }
        /// <summary>
        /// The gateway flags from IsMeeza through IsEPG are independent bools; the type does not
        /// require that exactly one be set.
        /// </summary>
        [DataMember]
        public bool IsMeeza { get; set; }
        [DataMember]
        public bool IsNPG { get; set; }
        [DataMember]
        public bool IsAFS { get; set; }
        [DataMember]
        public bool IsMiGS { get; set; }
        [DataMember]
        public bool IsMPGS { get; set; }
        [DataMember]
        public bool IsCyberSource { get; set; }
        [DataMember]
        public bool IsEPG { get; set; }
        [DataMember]
        public string TermsAndConditions { get; set; }
        /// <summary>
        /// Enabled flag and text are separate members, so the text may be present while the flag is
        /// false, or missing while it is true.
        /// </summary>
        [DataMember]
        public bool TermsAndConditionsEnabled { get; set; }
        [DataMember]
        public bool IsSVA { get; set; }
        /// <summary>
        /// A plain string member, serialized with the rest of the response.
        /// </summary>
        [DataMember]
        public string MerchantSecureKey { get; set; }
        [DataMember]
        public bool IsSubAgg { get; set; }

        [DataMember]
        public bool IsAllowM2M { get; set; }
        [DataMember]
        public string CyberSourceFingerPrintUrl { get; set; }

        [DataMember]
        public bool IsLBAnonymousSecureHashVersionTwo { get; set; }

        [DataMember]
        public string MerchantPayLinkUrl { get; set; }

        [DataMember]
        public bool IsAllowSamsungPay { get; set; }

        [DataMember]
        public bool IsAllowPayByPoint { get; set; }
        [DataMember]
        public string Address { get; set; }

        /// <summary>
        /// Nullable, so a missing default web terminal stays null, while DefaultCurrency below is a
        /// non-nullable int that reads 0 when never set.
        /// </summary>
        [DataMember]
        public long? DefaultWebTerminalId { get; set; }
        [DataMember]
        public int DefaultCurrency { get; set; }

        [DataMember]
        public bool IsApplePay { get; set; }

        [DataMember]
        public string ApplePayInternalMerchantIdentifier { get; set; }

        [DataMember]
        public bool IsTokenized { get; set; }
        /// <summary>
        /// AggregatorId is a string, unlike the numeric IDs elsewhere in this response.
        /// </summary>
        [DataMember]
        public string AggregatorId { get; set; }
    }
}
