/*
 * Gathers the string keys under which configuration parameters are read, with each constant's
 * value spelled exactly as its own name, so a key can be found by searching either. Because these
 * are const fields, callers compile the literal in, and a changed value reaches another assembly
 * only once that assembly is rebuilt. The string is only the key: any value, secret or not, lives
 * in the stored row. The keys sit first in one ordinal-sorted block, then in groups by the area
 * that reads them.
 */
namespace Common.Constants
{
    /// <summary>
    /// Keys of the configuration parameters (table ConfParameters, column ParamKey).
    /// </summary>
    public static class ConfParameterConstants
    {
        /// <summary>
        /// This block keeps ordinal, case-sensitive order, where uppercase sorts before lowercase,
        /// so AFSIsLogoff comes before AccountingAdministratorDefaultCurrency ('F' before 'c') and
        /// mVisaNetworkManagementData comes last; place a new key by that rule.
        /// </summary>
        public const string AFSIsLogoff = "AFSIsLogoff";
        public const string AccountingAdministratorDefaultCurrency = "AccountingAdministratorDefaultCurrency";
        public const string ActiveSMSApi = "ActiveSMSApi";
        public const string AllowCaptchaForNumberOfLoginTrials = "AllowCaptchaForNumberOfLoginTrials";
        public const string BankURL = "BankURL";
        public const string BlockUserForMaxNumberOfSuccessLoginTrials = "BlockUserForMaxNumberOfSuccessLoginTrials";
        public const string BraroNiaRoot = "BraroNiaRoot";
        public const string BulkHourEnd = "BulkHourEnd";
        public const string BulkHourStart = "BulkHourStart";
        public const string ChildMerchantCountLimit = "ChildMerchantCountLimit";
        public const string CodeTagQRHeight = "CodeTagQRHeight";
        public const string CodeTagQRWidth = "CodeTagQRWidth";
        public const string CutoverAFSEnvVar = "CutoverAFSEnvVar";
        public const string CutoverNPGEnvVar = "CutoverNPGEnvVar";
        public const string CutoverNPSEnvVar = "CutoverNPSEnvVar";
        public const string DailyLimitEditMerchant = "DailyLimitEditMerchant";
        public const string DefaultCurrencyCode = "DefaultCurrencyCode";
        public const string EnableMultiRefundTransactionPerBank = "EnableMultiRefundTransactionPerBank";
        public const string EnableSendTerminalNameMiGS = "EnableSendTerminalNameMiGS";
        public const string FirstTimeLoginDormantDuration = "FirstTimeLoginDormantDuration";
        public const string IsCaptchaEnabled = "IsCaptchaEnabled";
        public const string IsMDRExceptional = "IsMDRExceptional";
        public const string IsOtpSimulation = "IsOtpSimulation";
        public const string IsSettlementMode = "IsSettlementMode";
        public const string IsUseSignalR = "IsUseSignalR";
        public const string JavaJDKFolderPath = "JavaJDKFolderPath";
        public const string LightboxURL = "LightboxURL";
        public const string LoginTrialsNumber = "LoginTrialsNumber";
        public const string MadaField122 = "MadaField122";
        public const string MadaField32 = "MadaField32";
        public const string MadaField60 = "MadaField60";
        public const string MailFrom = "MailFrom";
        public const string MaintenanceMode = "MaintenanceMode";
        public const string MaxNumberOfExportRecords = "MaxNumberOfExportRecords";
        public const string MaxRecordsInCommunicationLogFile = "MaxRecordsInCommunicationLogFile";
        public const string MerchantAppName = "MerchantAppName";
        public const string MerchantIdsFrom = "MerchantIdsFrom";
        public const string MerchantIdsTo = "MerchantIdsTo";
        public const string MerchantTerminalGroups = "MerchantTerminalGroups";
        public const string MisuseEnabled = "MisuseEnabled";
        public const string NPGIsLogoff = "NPGIsLogoff";
        /// <summary>
        /// Keep the spelling 'Listner' as it is: the string is matched against the stored key, so a
        /// corrected spelling would no longer match rows stored under this one; NPSListnerEnabled
        /// below is spelled the same way.
        /// </summary>
        public const string NPGListnerEnabled = "NPGListnerEnabled";
        /// <summary>
        /// These five keys, like the MadaField keys above, differ only in the field number they
        /// carry, and each is looked up by its own key.
        /// </summary>
        public const string NPSField127 = "NPSField127";
        public const string NPSField33 = "NPSField33";
        public const string NPSField48 = "NPSField48";
        public const string NPSField60 = "NPSField60";
        public const string NPSField61 = "NPSField61";
        public const string NPSIsLogoff = "NPSIsLogoff";
        public const string NPSListnerEnabled = "NPSListnerEnabled";
        public const string OTPEmailMessageTemplate = "OTPEmailMessageTemplate";
        public const string OTPEmailSubject = "OTPEmailSubject";
        public const string OTPSMSMessageTemplate = "OTPSMSMessageTemplate";
        public const string OTPVerificationMethod = "OTPVerificationMethod";
        public const string PathToSaveLogs = "PathToSaveLogs";
        /// <summary>Address of the PWMS wallet host's services.</summary>
        public const string PWMSUrl = "PWMSUrl";
        public const string PrivoraBillEmail = "PrivoraBillEmail";
        public const string SaveEventInCSVFile = "SaveEventInCSVFile";
        public const string SecureHashEnabled = "SecureHashEnabled";
        public const string SendOrderNotificationToMerchant = "SendOrderNotificationToMerchant";
        public const string SendSMSWithTransactionSale = "SendSMSWithTransactionSale";
        public const string SendSMSWithTransactionVoid = "SendSMSWithTransactionVoid";
        public const string SizeOfFileToSaveLogs = "SizeOfFileToSaveLogs";
        public const string TerminalAppFilePort = "TerminalAppFilePort";
        /// <summary>
        /// The five ThreadCount keys each name a separate parameter for one bulk step (approval
        /// save, merchant save, R2P save and validation, refund validation), so each step is
        /// configured apart from the others.
        /// </summary>
        public const string ThreadCountBulkApprovalSave = "ThreadCountBulkApprovalSave";
        public const string ThreadCountBulkMerchantSave = "ThreadCountBulkMerchantSave";
        public const string ThreadCountBulkR2PSave = "ThreadCountBulkR2PSave";
        public const string ThreadCountBulkR2PValidation = "ThreadCountBulkR2PValidation";
        public const string ThreadCountBulkRefundValidation = "ThreadCountBulkRefundValidation";
        public const string TimeToAllowCaptchaForTheNumberOfLoginTrials = "TimeToAllowCaptchaForTheNumberOfLoginTrials";
        public const string TimeToBlockUserForMaxNumberOfSuccessLoginTrials = "TimeToBlockUserForMaxNumberOfSuccessLoginTrials";
        /// <summary>
        /// Keep 'Vaildate' as spelled, for the same reason as the Listner keys: the literal must
        /// equal the stored key.
        /// </summary>
        public const string TimeToVaildateUser = "TimeToVaildateUser";
        public const string TokenizationEnabled = "TokenizationEnabled";
        public const string TransactionSMSTemplate = "TransactionSMSTemplate";
        public const string TransactionSMSTemplateVoid = "TransactionSMSTemplateVoid";
        /// <summary>
        /// Only the name of the secret sits in code; the secret itself is whatever the row under
        /// this key holds.
        /// </summary>
        public const string UpdateSystemModeExternalSecretKey = "UpdateSystemModeExternalSecretKey";
        public const string UpgSetSenderNameByBank = "UpgSetSenderNameByBank";
        public const string UpgSmsSenderName = "UpgSmsSenderName";
        public const string UseNPGLogin = "UseNPGLogin";
        public const string UserNamesForcedOTP = "UserNamesForcedOTP";
        public const string UserPasswordExpiryDay = "UserPasswordExpiryDay";
        public const string UsersNotLoginForPastDays = "UsersNotLoginForPastDays";
        public const string VerificationCodeExpiryTime = "VerificationCodeExpiryTime";
        /// <summary>
        /// Its lowercase first letter is why it sorts after every uppercase key in ordinal order.
        /// </summary>
        public const string mVisaNetworkManagementData = "mVisaNetworkManagementData";

        // The push service that PushNotificationManager posts to
        public const string PushNotificationServerKey = "PushNotificationServerKey";
        /// <summary>
        /// From here on, keys are grouped by area instead of sorted into the block above; a new key
        /// in any group must not repeat one already declared, or both constants would read the same
        /// row.
        /// </summary>
        public const string PushNotificationUrl = "PushNotificationUrl";

        // Card path: AlleRio notifications
        public const string AlleRioURL = "AlleRioURL";

        // Merchant management
        public const string BraroniaTokenizationUrl = "BraroniaTokenizationUrl";
        /// <summary>
        /// This key is read from the parameter table, unlike INVSecretKey, which
        /// InvoiceCloudCommunicatorConstants reads from the config file's appSettings.
        /// </summary>
        public const string InvoiceCloudUrl = "InvoiceCloudUrl";

        // Terminal (Cube) jobs
        public const string UrlShortenerUrl = "UrlShortenerUrl";

        // mVisa P2M payments: the PayInterface payment page and the tokenization host, the banks' time zones
        public const string PayInterfaceUrl = "PayInterfaceUrl";
        /// <summary>
        /// TokenizationUrl is a separate key from BraroniaTokenizationUrl and from the
        /// TokenizationEnabled switch in the sorted block.
        /// </summary>
        public const string TokenizationUrl = "TokenizationUrl";
        public const string TimeZoneId = "TimeZoneId";
    }
}
