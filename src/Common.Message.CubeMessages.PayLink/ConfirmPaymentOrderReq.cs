/*
 * Request contract confirming payment of an order, carrying the order id as a string, the payment
 * reference number and the BraroNiaTxnSource value.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class ConfirmPaymentOrderReq : PayLinkRequestBase
    {
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string PaymentRefNumber { get; set; }
        [DataMember]
        public string BraroNiaTxnSource { get; set; }
    }
}
