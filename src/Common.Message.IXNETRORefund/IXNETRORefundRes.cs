/*
 * Refund response that adds a MOMOPayConstants.RefundType value to the base response fields.
 */
using Common.Constants;
using Common.Message.CubeMessages.PayLink;
using System.Runtime.Serialization;

namespace Common.Message.IXNETRORefund
{
    [DataContract]
    public class IXNETRORefundRes : PayLinkResponseBase
    {
        [DataMember]
        public MOMOPayConstants.RefundType refundType { get; set; }
    }
}
