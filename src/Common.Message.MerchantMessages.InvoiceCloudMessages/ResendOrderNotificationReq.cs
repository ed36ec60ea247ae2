/*
 * Request to resend an order's notification, naming the merchant and terminal, the notification id
 * and target value, a message text and the order's key.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    public class ResendOrderNotificationReq : TransformRequestBase
    {
        [DataMember]
        public decimal MerchantId { get; set; }

        [DataMember]
        public long TerminalId { get; set; }

        [DataMember]
        public int NotificationId { get; set; }

        [DataMember]
        public string NotificationValue { get; set; }

        [DataMember]
        public string Message { get; set; }
        /// <summary>
        /// The only member here without a [DataMember] attribute.
        /// </summary>
        public string OrderKey { get; set; }
    }
}
