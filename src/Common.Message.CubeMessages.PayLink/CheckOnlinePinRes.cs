/*
 * Response contract with two flags: whether the online PIN was valid, and IsBlocked.
 */
using Common.DbPropertyLayer.SystemSettings;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckOnlinePinRes : PayLinkResponseBase
    {
        [DataMember]
        public bool IsValidOnlinePin { get; set; }
        [DataMember]
        public bool IsBlocked { get; set; }
    }
}
