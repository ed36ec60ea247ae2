/*
 * Nests enums for push payment order transaction types and statuses.
 */
namespace Common.Constants
{
    public static class PushPaymentOrderEnums
    {
        public enum PushOrderTxnType
        {
        }

        public enum PushOrderStatus
        {
        }
    }
}
