/*
 * Request contract that holds the settings used to register a merchant: identity and address,
 * aggregator and parent links, settlement account and limits, prefixed credential blocks, feature
 * flags and cloud notification settings. Non-nullable numbers and bools fall back to 0 or false
 * when a caller leaves them out, while nullable members stay null. The type chosen for each member
 * therefore decides whether its absence can be detected.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;
    [DataContract]
    public class RegisterMerchantReq : PayLinkRequestBase
    {
        /// <summary>
        /// BankId is a non-nullable long, so an omitted value arrives as 0.
        /// </summary>
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public string BankMerchantAdminUserName { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public string MerchantNameAr { get; set; }
        [DataMember]
        public string FullName { get; set; }
        /// <summary>
        /// CategoryCodeId, CountryId and StateId are nullable here, whereas SaveMerchantPaylinkReq
        /// declares the same names as plain int and long.
        /// </summary>
        [DataMember]
        public int ? CategoryCodeId { get; set; }
        [DataMember]
        public long ? CountryId { get; set; }
        [DataMember]
        public long ? StateId { get; set; }
        [DataMember]
        public string Address1 { get; set; }
        [DataMember]
        public string Address2 { get; set; }

        [DataMember]
        public string ContactPersonMobile { get; set; }

        /// <summary>
        /// The contract does not tie IsRegisterUserByMobileNumber to ContactPersonMobile or Email,
        /// so any such check must happen where the request is handled.
        /// </summary>
        [DataMember]
        public bool IsRegisterUserByMobileNumber { get; set; }
        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public bool IsAggregator { get; set; }
        /// <summary>
        /// AggregatorId and ParentMerchantId are nullable decimals while IsAggregator is a plain
        /// bool, so only the ids can express "not given".
        /// </summary>
        [DataMember]
        public decimal? AggregatorId { get; set; }
        [DataMember]
        public decimal? ParentMerchantId { get; set; }
       

        [DataMember]
        public string AcquirerMerchantId { get; set; }
        [DataMember]
        public string CommercialRegistrationNo { get; set; }
        [DataMember]
        public string ContactPersonName { get; set; }
        [DataMember]
        public bool? MerchantUserCanRefund { get; set; }

        /// <summary>
        /// SettlementCurrency and SettlementAccountType are raw ints with no enum type, so their
        /// allowed codes are not visible here.
        /// </summary>
        [DataMember]
        public int SettlementCurrency { get; set; }
        [DataMember]
        public int SettlementAccountType { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        /// <summary>
        /// SVAMaxBalanceLimit is nullable, so leaving it null differs from setting a limit of zero.
        /// </summary>
        [DataMember]
        public decimal? SVAMaxBalanceLimit { get; set; }




        /// <summary>
        /// These limits are non-nullable, so an omitted limit arrives as zero. This type does not
        /// require MinTransactionAmount to be at most MaxTransactionAmount.
        /// </summary>
        [DataMember]
        public decimal MinTransactionAmount { get; set; }
        [DataMember]
        public decimal MaxTransactionAmount { get; set; }
        [DataMember]
        public decimal DailyLimitAmount { get; set; }
        [DataMember]
        public decimal MonthlyLimitAmount { get; set; }
        [DataMember]
        public int MaxTransactionCountPerDay { get; set; }

        [DataMember]
        public bool IsmVisaEnabled { get; set; }
        [DataMember]
        public bool IsSetmVisaBinRange { get; set; }


        /// <summary>
        /// The CyberSource, MiGS, MPGS, EPG and UPG blocks each open with a bool Enabled flag
        /// followed by members sharing that prefix. The MiGS, MPGS and EPG EnableAuthCapture flags
        /// are nullable, but CyberSourceEnableAuthCapture is a plain bool.
        /// </summary>
        [DataMember]
        public bool CyberSourceEnabled { get; set; }


        [DataMember]
        public string CyberSourceMerchantId { get; set; }

        [DataMember]
        public string CyberSourceFingerPrintOrgId { get; set; }

        [DataMember]
        public string CyberSourceKeyId { get; set; }

        [DataMember]
        public string CyberSourceSecretKey { get; set; }

        [DataMember]
        public bool CyberSourceEnableAuthCapture { get; set; }

        [DataMember]
        public string CyberSourceSamsungPayServiceId { get; set; }
        [DataMember]
        public bool CyberSourceIsSubMerchant { get; set; }
        [DataMember]
        public string CyberSourceAggregatorId { get; set; }
        [DataMember]
        public bool MiGSEnabled { get; set; }

        [DataMember]
        public string MiGSAMAMerchantID { get; set; }

        [DataMember]
        public string MiGSAMAUser { get; set; }

        [DataMember]
        public string MiGSAMAPassword { get; set; }

        [DataMember]
        public string MiGSAMAAccessCode { get; set; }

        [DataMember]
        public string MiGSAMASecretHashKey { get; set; }
        [DataMember]
        public bool? MiGSEnableAuthCapture { get; set; }

        [DataMember]
        public bool MPGSEnabled { get; set; }

        [DataMember]
        public string MPGSUserName { get; set; }

        [DataMember]
        public string MPGSPassword { get; set; }
        [DataMember]
        public string MPGSURL { get; set; }
        [DataMember]
        public string MPGSMerchantName { get; set; }
        [DataMember]
        public bool? MPGSEnableAuthCapture { get; set; }




        [DataMember]
        public bool EPGEnabled { get; set; }

        [DataMember]
        public string EPGCustomer { get; set; }

        [DataMember]
        public string EPGUserName { get; set; }

        [DataMember]
        public string EPGPassword { get; set; }

        [DataMember]
        public bool? EPGEnableAuthCapture { get; set; }

        [DataMember]
        public bool UPGEnabled { get; set; }

        /// <summary>
        /// UPGMerchantId is a non-nullable long, unlike the string merchant ids of the CyberSource
        /// and MiGS blocks, so a missing value arrives as 0.
        /// </summary>
        [DataMember]
        public long UPGMerchantId { get; set; }

        [DataMember]
        public string UPGWebTerminalId { get; set; }

        [DataMember]
        public string UPGSecretKey { get; set; }

        [DataMember]
        public string UPGSecureKey { get; set; }

        /// <summary>
        /// UPGDigitalQREnabled is nullable, while the other UPG switches are plain bools.
        /// </summary>
        [DataMember]
        public bool? UPGDigitalQREnabled { get; set; }

        [DataMember]
        public string UPGDigitalQRTerminalID { get; set; }
        [DataMember]
        public bool UPGMeezaDigitalEnabled { get; set; }

        [DataMember]
        public string UPGMerchantIdMeezaDigital { get; set; }

        [DataMember]
        public bool UPGmVisaEnabled { get; set; }


        [DataMember]
        public bool InvoiceCloudEnabled { get; set; }
        [DataMember]
        public bool PayLinkEnabled { get; set; }
        [DataMember]
        public string MerchantPayLinkUrl { get; set; }
        [DataMember]
        public bool Enforce3DSEnabled { get; set; }
        /// <summary>
        /// DeclineNot3DSecureEnabled is nullable, unlike Enforce3DSEnabled, so a request can leave
        /// it unset.
        /// </summary>
        [DataMember]
        public bool ? DeclineNot3DSecureEnabled { get; set; }

        [DataMember]
        public bool MerchantAppEnabled { get; set; }
        [DataMember]
        public bool PrivoraPayEnabled { get; set; }




        [DataMember]
        public bool MobileSDKEnabled { get; set; }

        [DataMember]
        public bool CloudNotificationEnabled { get; set; }

        /// <summary>
        /// Nothing in this contract requires CloudNotificationURL or CloudNotificationSecretKey
        /// when CloudNotificationEnabled is true.
        /// </summary>
        [DataMember]
        public string CloudNotificationURL { get; set; }

        [DataMember]
        public string CloudNotificationSecretKey { get; set; }
        [DataMember]
        public bool EnableTermsAndConditions { get; set; }
        [DataMember]
        public bool ManualSettlementEnabled { get; set; }
        /// <summary>
        /// SubMerchnatSettledTypeId keeps its spelling, which is also its serialized name.
        /// </summary>
        [DataMember]
        public int? SubMerchnatSettledTypeId { get; set; }
        [DataMember]
        public string CreditorAccountNumber { get; set; }
        [DataMember]
        public string CreditorBank { get; set; }
        [DataMember]
        public bool IsMoMoPay { get; set; }
        [DataMember]
        public string MoMoPayMobileNumber { get; set; }

        [DataMember]
        public long? GroupId { get; set; }
    }
}
