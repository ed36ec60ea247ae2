/*
 * Constants for building and reading Virtual Payment Client messages: fixed protocol values, the
 * two parameter-name prefixes, the vpc_Command values and the names of the parameters themselves.
 * Each vpc_ parameter constant holds exactly its own identifier as its string value, so the string
 * sent on the wire is the same as the name used in code.
 */
namespace Common.Constants
{
    /// <summary>MasterCard Internet Gateway Service (Virtual Payment Client) parameter names and values.</summary>
    public static class MiGSConstants
    {
        /// <summary>
        /// A two-character string, so compare it as text against the returned response code; "0"
        /// and "00" are not equal.
        /// </summary>
        public const string SuccessActionCode = "00";
        /// <summary>
        /// Three digits with leading zeros, kept as a string so that the zeros stay in the value.
        /// </summary>
        public const string CardSeqNumDefault = "000";
        public const string MerchantNotMiGS = "The merchant is not enabled for MiGS";
        /// <summary>
        /// These protocol values share their suffix with the parameter constants below, such as
        /// vpc_Version, vpc_SecureHashType and vpc_ReturnAuthResponseData.
        /// </summary>
        public const string MiGS_Version = "1";
        public const string MiGS_SecureHashType = "SHA256";
        public const string MiGS_ReturnAuthResponseData = "Y";
        /// <summary>
        /// CARDPRESENT, INTERNET and MOTO are three alternative values of one kind; exactly one is
        /// chosen for a message.
        /// </summary>
        public const string MiGS_TxSource = "CARDPRESENT";
        public const string MiGS_WebTxSource = "INTERNET";
        public const string MiGS_MotoTxSource = "MOTO";
        /// <summary>
        /// Every vpc_ parameter constant below begins with strVpc, so StartsWith(strVpc) picks out
        /// those names. strUser is a second, separate prefix.
        /// </summary>
        public const string strVpc = "vpc_";
        public const string strUser = "user_";
        public const string selfServiced = "SELF_SERVICE";

        // vpc_Command values
        public const string pay = "pay";
        public const string capture = "capture";
        public const string refund = "refund";
        public const string voidPurchase = "voidPurchase";
        public const string voidAuthorisation = "voidAuthorisation";
        public const string voidRefund = "voidRefund";

        // Virtual Payment Client parameters
        public const string vpc_3DSECI = "vpc_3DSECI";
        public const string vpc_3DSXID = "vpc_3DSXID";
        public const string vpc_3DSenrolled = "vpc_3DSenrolled";
        public const string vpc_3DSstatus = "vpc_3DSstatus";
        public const string vpc_AccessCode = "vpc_AccessCode";
        public const string vpc_AcqResponseCode = "vpc_AcqResponseCode";
        public const string vpc_Amount = "vpc_Amount";
        public const string vpc_AuthorizeId = "vpc_AuthorizeId";
        public const string vpc_CardExp = "vpc_CardExp";
        public const string vpc_CardNum = "vpc_CardNum";
        public const string vpc_CardSecurityCode = "vpc_CardSecurityCode";
        public const string vpc_CardSeqNum = "vpc_CardSeqNum";
        public const string vpc_CardTrack2 = "vpc_CardTrack2";
        public const string vpc_CardholderActivatedTerminal = "vpc_CardholderActivatedTerminal";
        public const string vpc_Command = "vpc_Command";
        public const string vpc_Currency = "vpc_Currency";
        public const string vpc_EMVICCData = "vpc_EMVICCData";
        public const string vpc_MerchTxnRef = "vpc_MerchTxnRef";
        public const string vpc_Merchant = "vpc_Merchant";
        public const string vpc_Message = "vpc_Message";
        public const string vpc_OrderInfo = "vpc_OrderInfo";
        public const string vpc_POSEntryMode = "vpc_POSEntryMode";
        public const string vpc_Password = "vpc_Password";
        public const string vpc_ReceiptNo = "vpc_ReceiptNo";
        public const string vpc_ReturnAuthResponseData = "vpc_ReturnAuthResponseData";
        public const string vpc_SecureHash = "vpc_SecureHash";
        public const string vpc_SecureHashType = "vpc_SecureHashType";
        public const string vpc_TerminalAttended = "vpc_TerminalAttended";
        public const string vpc_TerminalID = "vpc_TerminalID";
        public const string vpc_TerminalInputCapability = "vpc_TerminalInputCapability";
        public const string vpc_TerminalLocation = "vpc_TerminalLocation";
        public const string vpc_TicketNo = "vpc_TicketNo";
        /// <summary>
        /// vpc_TransNo and vpc_TransactionNo are different names and must not be swapped.
        /// </summary>
        public const string vpc_TransNo = "vpc_TransNo";
        public const string vpc_TransactionNo = "vpc_TransactionNo";
        public const string vpc_TxSource = "vpc_TxSource";
        public const string vpc_TxnResponseCode = "vpc_TxnResponseCode";
        public const string vpc_User = "vpc_User";
        public const string vpc_VerToken = "vpc_VerToken";
        public const string vpc_VerType = "vpc_VerType";
        public const string vpc_Version = "vpc_Version";
    }
}
