/*
 * Request contract naming the order to cancel. Because EmitDefaultValue is false, an OrderId of 0
 * is left out of the serialized message.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CancelOrderReq : PayLinkRequestBase
    {
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public long OrderId { get; set; }
    }
}
