/*
 * Notification-count contract: the request filters by merchant, terminal and seen state; the reply
 * returns Success, Message and a long count.
 */
using Common.Message.CubeMessages.PayLink;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.PWMS
{
    public class NotificationCountRequestReq : PWMSIntegrationRequestBase
    {
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
        /// <summary>
        /// Nullable, so the sender can pass true, false or leave it null.
        /// </summary>
        public bool? IsSeen { get; set; }
        public bool IncludeChilds { get; set; }
    }

    [DataContract]
    public class NotificationCountResponseRes
    {
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public long NotificationCount { get; set; }
    }

}
