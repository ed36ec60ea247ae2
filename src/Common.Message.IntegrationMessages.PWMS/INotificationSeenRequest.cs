/*
 * Notification-seen contract: the request names one notification by long id for a merchant and
 * terminal; the reply is a standalone data contract with Success, Message and an Ischanging flag.
 */
using Common.Message.CubeMessages.PayLink;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.PWMS
{
    public class NotificationSeenRequestReq : PWMSIntegrationRequestBase
    {
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
        public long NotificationId { get; set; }
    }
    [DataContract]
    public class NotificationSeenResponsetRes
    {
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public bool Ischanging { get; set; }
    }
}
