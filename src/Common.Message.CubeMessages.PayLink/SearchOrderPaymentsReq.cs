/*
 * Request contract naming, by an int OrderId, the order whose payments are searched.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class SearchOrderPaymentsReq : PayLinkRequestBase
    {
        [DataMember]
        public int OrderId { get; set; }
    }
}
