/*
 * Returns the new push order's id. PushOrderData pairs an order id with a flag saying whether it
 * is a push order.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class PushPaymentOrderRes : PayLinkResponseBase
    {
        [DataMember]
        public long OrderId { get; set; }
    }

    public class PushOrderData
    {
        public bool IsPushOrder { get; set; }
        public long OrderId { get; set; }
    }
}
