/*
 * Keeps each action path as a lowercase, hyphen-separated constant, so its spelling has to match
 * the remote path exactly. Because const values are copied into callers when they compile, a
 * changed path only reaches them after a rebuild.
 */
namespace Common.Constants
{
    /// <summary>The AlleRio API actions, as paths under its address.</summary>
    public static class AlleRioActions
    {
        public const string Notification = "notification";
        public const string InquireLatest = "inquire-latest";
        public const string TransactionInquiry = "transaction-inquiry";
        public const string LatestOrderInquiry = "latest-order-inquiry";
        public const string OrderInquiry = "order-inquiry";
        public const string RequestToPay = "request-to-pay";
    }
}
