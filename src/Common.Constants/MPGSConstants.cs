/*
 * Collects the string values a card gateway request is built from: API version, JSON header, a 3-D
 * Secure address format, currency, success code, operation names, and the source, presence and
 * entry-mode values. It also holds numbered transaction types. All are consts that get copied into
 * callers when they compile.
 */
namespace Common.Constants
{
    /// <summary>Mastercard Payment Gateway Services (REST API) names and values.</summary>
    public static class MPGSConstants
    {
        /// <summary>
        /// When passed as slot {2} of MPGSCheck3DSURLFormat, it places 61 between "version/" and
        /// "/merchant" in the path.
        /// </summary>
        public const string MPGSVersion = "61";
        public const string ContentType = "Content-Type";
        public const string ApplicationJson = "application/json";
        /// <summary>The 3-D Secure address: scheme, host, version, merchant, 3-D Secure id.</summary>
        public const string MPGSCheck3DSURLFormat = "{0}://{1}/api/rest/version/{2}/merchant/{3}/3DSecureId/{4}";
        public const string Currency = "EGP";
        /// <summary>
        /// A two-character string, so a code compared with it must be the text "00", not the number
        /// 0.
        /// </summary>
        public const string SuccessActionCode = "00";

        public const string OperationAUTHORIZE = "AUTHORIZE";
        public const string OperationCAPTURE = "CAPTURE";
        public const string OperationPAY = "PAY";
        public const string OperationRefund = "REFUND";
        public const string OperationVoid = "VOID";
        public const string OperationCheck3DS = "CHECK_3DS_ENROLLMENT";
        public const string ProcessAcsResult = "PROCESS_ACS_RESULT";
        public const string CeateCheckoutSession = "CREATE_CHECKOUT_SESSION";
        public const string PageGenerationMode = "CUSTOMIZED";
        public const string SourceOfFundType = "CARD";

        public const string TransactionSource = "CARD_PRESENT";
        public const string TransactionSourceInternet = "INTERNET";
        public const string TransactionSourceMoto = "MOTO";

        public const string PanEnteryCHIP = "CHIP";
        public const string PanEnteryCHIPFALLBACK = "CHIP_FALLBACK";
        public const string PanEnteryKEYED = "KEYED";
        public const string PanEnterySWIPE = "SWIPE";

        public const string authorizationMethod = "ONLINE";
        /// <summary>
        /// Same text as TransactionSource, but kept as a separate constant.
        /// </summary>
        public const string cardPresenceCapability = "CARD_PRESENT";
        public const string onlineReasonCode = "FORCED_BY_ISSUER";
        public const string posTerminalAttened = "ATTENDED";
        public const string posTerminalLane = "1";
        public const string posTerminalLocationON = "MERCHANT_TERMINAL_ON_PREMISES";

        public enum TransactionType
        {
            Authorize = 1,
            Capture = 2,
            Pay = 3,
            Void = 4,
            ManualPay = 5,
            CreateSession = 6,
            Check3Ds = 7,
            /// <summary>
            /// Check_3DS and Check3Ds share value 7, as Create_Checkout_Session and CreateSession
            /// share 6; turning such a value back into a name may give either alias.
            /// </summary>
            Check_3DS = Check3Ds,
            ProcessAcs = 9,
            Create_Checkout_Session = CreateSession
        }
    }
}
