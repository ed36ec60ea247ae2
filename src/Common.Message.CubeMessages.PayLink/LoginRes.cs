/*
 * Contracts for the login exchange. LoginReq carries credentials, a trial counter, a push token
 * and the client version. LoginRes returns the merchant profile, the user's payment options,
 * terminals, currency, channel lookups, tokens and survey questions, and holds PrimaryMerchant and
 * PrimaryDigQrTerminal as nested payloads serialized along with it. LoginRes and LoginReq derive
 * from CubeResponseBase and CubeRequestBase rather than the PayLink base types, and every member
 * marked [DataMember] goes on the wire under its property name unless a Name is given.
 */
using Framework.Definitions.DataContract;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.SurveyManagement;
using Framework.Definitions.Cube;
using Framework.Definitions.DataManager;
using Framework.Definitions.ExceptionHandling;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class LoginRes : CubeResponseBase
    {
        [DataMember]
        public PrimaryMerchant PrimaryMerchant { get; set; }

        /// <summary>
        /// The wire key follows the property name DigQrTerminal, not the type name
        /// PrimaryDigQrTerminal.
        /// </summary>
        [DataMember]
        public PrimaryDigQrTerminal DigQrTerminal { get; set; }

        [DataMember]
        public LoggedInUserType LoggedInUserType { get; set; }

        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public bool IsFirstLogin { get; set; }

        [DataMember]
        public String Message { get; set; }

        /// <summary>
        /// The explicit Name equals the property name, so it pins the wire key to StaticIsoQr even
        /// if the property is later renamed.
        /// </summary>
        [DataMember(Name = "StaticIsoQr")]
        public string StaticIsoQr { get; set; }

        /// <summary>
        /// Serialized as "Code", so clients see that key while C# code reads RespCode. Renaming the
        /// property leaves the wire name alone, but changing Name breaks clients.
        /// </summary>
        [DataMember(Name = "Code")]
        public string RespCode { get; set; }

        [DataMember] public bool IsPrimaryMerchant { set; get; }
        /// <summary>
        /// IsCard through IsCash are independent flags. Several can be true at once, and none is
        /// derived from another here.
        /// </summary>
        [DataMember] public bool IsCard { get; set; }
        [DataMember] public bool IsPoint { get; set; }
        [DataMember] public bool IsBenefit { get; set; }
        [DataMember] public bool IsTahweel { get; set; }
        [DataMember] public bool IsMVisa { get; set; }
        [DataMember] public bool IsCash { get; set; }
        [DataMember] public int UserId { set; get; }
        [DataMember] public int CurrencyCode { set; get; }
        [DataMember] public string CurrencyName { set; get; }
        [DataMember] public string CurrencyNameAR { set; get; }
        [DataMember] public string CurrencyNameEN { set; get; }
        /// <summary>
        /// Terminals, TerminalWithTypes and VposTerminalConfigs are separate lists with no link
        /// kept between them. Any of them can be null when not set.
        /// </summary>
        [DataMember] public List<string> Terminals { get; set; }
        [DataMember] public List<TerminalWithType> TerminalWithTypes { get; set; }
        [DataMember] public List<VposTerminalConfig> VposTerminalConfigs { get; set; }
        /// <summary>
        /// Channels, ChannelsAR and ChannelsEN are separate lookup lists, like the CurrencyName
        /// trio above. The class does not fill one from another.
        /// </summary>
        [DataMember] public List<Lookup> Channels { set; get; }
        [DataMember] public List<Lookup> ChannelsAR { get; set; }
        [DataMember] public List<Lookup> ChannelsEN { get; set; }
        [DataMember] public bool ForceChangePassword { get; set; }
        [DataMember] public string AuthToken { get; set; }
        [DataMember] public string SecureHashKey { set; get; }
        [DataMember] public bool IsRefundEnabled { set; get; }
        [DataMember] public bool Enforce3DSecure { get; set; }
        /// <summary>
        /// Nullable, so "no threshold" (null) is distinct from a threshold of 0. Enforce3DSecure is
        /// a separate flag and is not derived from it.
        /// </summary>
        [DataMember] public decimal? AmountEnforce3DS { get; set; }
        [DataMember] public bool ServicePaymentsEnabled { set; get; }

        [DataMember] public List<Question> SurveyQuestions { set; get; }

        [DataMember] public string MerchantQRLink { set; get; }
        [DataMember] public string MPGSMerchantName { set; get; }
        [DataMember] public bool IsVPOSTerminal { set; get; }
        /// <summary>
        /// DecimalPlace is a plain int with no range check here. An absent value deserializes as 0.
        /// </summary>
        [DataMember] public int DecimalPlace { set; get; }
        [DataMember] public bool EnableMoto { set; get; }

    }

    /// <summary>
    /// Merchant profile held in LoginRes.PrimaryMerchant. All ids are strings, and the boolean
    /// flags read false when absent from the payload.
    /// </summary>
    [DataContract]
    public class PrimaryMerchant
    {
        [DataMember] public string MerchantName { get; set; }
        [DataMember] public string MerchantNameAR { get; set; }
        [DataMember] public string MerchantId { get; set; }
        [DataMember] public string TahweelParentMobile { get; set; }
        [DataMember] public string MVisaMerchantId { get; set; }
        [DataMember] public bool IsSVA { get; set; }
        [DataMember] public bool IsAggSubMerchant { get; set; }
        [DataMember] public bool IsM2MAllowed { get; set; }
        [DataMember] public bool IsAllowCashOut { get; set; }
        [DataMember] public bool IsAllowCyberSource { get; set; }
        [DataMember] public string CyberSourceFingerPrintOrgId { get; set; }
        [DataMember] public string CyberSourceMerchantId { get; set; }

    }


    /// <summary>
    /// Terminal record held in LoginRes.DigQrTerminal. NodeId reads 0 and the string fields read
    /// null when they are not sent.
    /// </summary>
    [DataContract]
    public class PrimaryDigQrTerminal
    {
        [DataMember] public int NodeId { get; set; }
        [DataMember] public string TerminalId { get; set; }
        [DataMember] public string MobileNumber { get; set; }
        [DataMember] public string MerchantIdTahweel { get; set; }
        [DataMember] public string MVisaChildMerchantId { get; set; }
        [DataMember] public string Name { get; set; }
    }

    
    /// <summary>
    /// Login request. LoginTrials travels under the wire name "Trial", so clients must send that
    /// key for the counter to be read.
    /// </summary>
    [DataContract]
    public class LoginReq : CubeRequestBase
    {
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public string DateTimeLocalTrxn { get; set; }
        [DataMember(Name = "Trial")] public int LoginTrials { get; set; }
        [DataMember] public string FBToken { set; get; }
        [DataMember] public int Version { get; set; }
    }
}
