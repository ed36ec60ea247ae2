/*
 * Notification-list contract: the request filters by merchant, terminal, page and child inclusion;
 * the reply returns Success, Message and MobileNotification items.
 */
using Common.Message.CubeMessages.PayLink;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.PWMS
{
    public class GetNotificationListRequestReq : PWMSIntegrationRequestBase
    {
        public int CurrentPage { get; set; }
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
        public bool IncludeChilds { get; set; }
    }

    /// <summary>
    /// Unlike the request, this reply has no PWMS base class and declares its own DataMember status
    /// fields.
    /// </summary>
    [DataContract]
    public class GetNotificationListRequestRes
    {
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public List<MobileNotification> Notifications { get; set; }
    }
}
