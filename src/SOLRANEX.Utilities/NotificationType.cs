/*
 * Names three notification kinds; members take default values zero through two.
 */
namespace SOLRANEX.Utilities
{
        public enum NotificationType
        {
            ConfirmPaymentOrder,
            InitiateOrder,
            SendReceipt
        }
}
