/*
 * Response contract carrying a single Ischanging flag for a notification seen-state change.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class ChangeNotificationSeenRes : PayLinkResponseBase
    {
        [DataMember]
        public bool Ischanging { get; set; }
    }
}
