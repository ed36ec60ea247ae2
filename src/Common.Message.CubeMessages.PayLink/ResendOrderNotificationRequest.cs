/*
 * Request contract that identifies a notification by its int NotificationId and OrderKey, with the
 * value and message to send again.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ResendOrderNotificationRequest : PayLinkRequestBase
    {

        /// <summary>
        /// NotificationId is a non-nullable int here, but a nullable long in ISOQRParseReq.
        /// </summary>
        [DataMember]
        public int NotificationId { get; set; }
        [DataMember]
        public string NotificationValue { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string OrderKey { get; set; }



    }
}
