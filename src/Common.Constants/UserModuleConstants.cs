/*
 * Fixed English texts for login, account state, verification codes and registration, together with
 * role name strings. OtpMessage is the only format string among them.
 */
namespace Common.Constants
{
    /// <summary>
    /// Messages of the user operations and the role names of the portal users.
    /// </summary>
    public static class UserModuleConstants
    {
        public const string BankInActiveWhenLogin = "The bank of the user is not active.";
        public const string BlockedAccount = "The account is blocked.";
        /// <summary>
        /// BlockedAccountForMissUse and UserReachedLoginLimit both mention too many logins, but
        /// they are separate strings.
        /// </summary>
        public const string BlockedAccountForMissUse = "The account is blocked for misuse: too many logins.";
        public const string DormantAccount = "The account is dormant: it was not used for a long time.";
        public const string ExpiredAccount = "The account has expired.";
        public const string InvalidUserNameOrPasswordWhenLogin = "Invalid user name or password.";
        public const string MerchantBranchNotActive = "The merchant branch is not active.";
        public const string NoMobile = "The user has no mobile number.";
        /// <summary>
        /// The placeholder {0} takes the code: string.Format(OtpMessage, "123456") gives "Your
        /// verification code is 123456."
        /// </summary>
        public const string OtpMessage = "Your verification code is {0}.";
        /// <summary>
        /// Both SentEmail and SentMessage report a failure to send the verification code, one by
        /// e-mail and one by SMS.
        /// </summary>
        public const string SentEmail = "The verification code could not be sent by e-mail.";
        public const string SentMessage = "The verification code could not be sent by SMS.";
        public const string SetVerificationCode = "Please enter the verification code.";
        public const string UserNotActive = "The user is not active.";
        public const string UserNotAuthorizes = "The user is not authorized.";
        public const string UserReachedLoginLimit = "The user reached the number of login trials and is blocked.";
        /// <summary>
        /// Each UserRole value is the constant's name without its UserRole prefix. For example,
        /// UserRoleBankAdmin holds "BankAdmin".
        /// </summary>
        public const string UserRoleBankAdmin = "BankAdmin";
        public const string UserRoleBankDataEntry = "BankDataEntry";
        public const string UserRoleBranch = "Branch";
        public const string UserRoleCertifier = "Certifier";
        public const string UserRoleCertifierAbEntities = "CertifierAbEntities";
        public const string UserRoleMWServerAcquirerAdmin = "MWServerAcquirerAdmin";
        public const string UserRoleMWServerAdmin = "MWServerAdmin";
        public const string UserRoleMWServerAdminMerchantNode = "MWServerAdminMerchantNode";
        public const string UserRoleMWServerReports = "MWServerReports";
        public const string UserRoleMWServerReportsMerchantNode = "MWServerReportsMerchantNode";
        public const string UserRoleMWServerSellerAdminMerchantNode = "MWServerSellerAdminMerchantNode";
        public const string UserRoleMerchant = "Merchant";
        public const string UserRoleRegistrar = "Registrar";
        public const string UserRoleTerminal = "Terminal";
        public const string UserRoleTerminalAdmin = "TerminalAdmin";
        /// <summary>
        /// VerifyCode is the rejection text for a wrong code, while SetVerificationCode asks the
        /// user to enter one.
        /// </summary>
        public const string VerifyCode = "Invalid verification code.";
        public const string PasswordsDoNotMatch = "The password and its confirmation do not match.";
        public const string UserNameAlreadyExists = "The user name is already used.";
        public const string UserNotFound = "The user does not exist.";
    }
}
