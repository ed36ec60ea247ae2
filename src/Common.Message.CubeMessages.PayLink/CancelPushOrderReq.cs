/*
 * Request to cancel a push payment order, selected by its numeric OrderId.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CancelPushOrderReq : PayLinkRequestBase
    {
        [DataMember]
        public long OrderId { get; set; }
    }
}
