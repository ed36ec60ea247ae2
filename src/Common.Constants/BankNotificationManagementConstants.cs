/*
 * Keeps ten action names as PascalCase string constants, each spelled exactly like its name. Const
 * values are copied into callers when they compile, so an edited text only takes effect once those
 * callers are rebuilt.
 */
namespace Common.Constants
{
    /// <summary>
    /// Actions reported to a bank's notification host.
    /// </summary>
    public static class BankNotificationManagementConstants
    {
        public const string Sale = "Sale";
        public const string Refund = "Refund";
        public const string Void = "Void";
        public const string VoidRefund = "VoidRefund";
        public const string Capture = "Capture";
        public const string VoidAuth = "VoidAuth";
        public const string P2M = "P2M";
        public const string RefundP2M = "RefundP2M";
        public const string SendReceipt = "SendReceipt";
        public const string LoginUser = "LoginUser";
    }
}
