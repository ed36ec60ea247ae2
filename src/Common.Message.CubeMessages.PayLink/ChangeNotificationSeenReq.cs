/*
 * Request contract identifying, by numeric id, the notification whose seen state is changed.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class ChangeNotificationSeenReq : PayLinkRequestBase
    {
        [DataMember]
        public long NotificationId { get; set; }
    }
}
