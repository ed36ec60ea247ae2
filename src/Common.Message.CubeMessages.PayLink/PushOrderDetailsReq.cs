/*
 * Request for the details of one push order, looked up by its OrderId.
 */
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class PushOrderDetailsReq : PayLinkRequestBase
    {
        [DataMember]
        public long OrderId { get; set; }
    }
}
