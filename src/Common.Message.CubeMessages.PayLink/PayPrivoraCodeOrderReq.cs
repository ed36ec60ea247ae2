/*
 * Request contract for paying a Privora code order. It carries the code, the amount, contact
 * details, a payment reference and the InvoicePaymentMethod used.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using Common.Message.IntegrationMessages.Invoice;
    using System.Runtime.Serialization;

    [DataContract]
    public class PayPrivoraCodeOrderReq : PayLinkRequestBase
    {
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string PrivoraCode { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public string PaymentRefNumber { get; set; }
        /// <summary>
        /// InvoicePaymentMethod comes from the Invoice integration messages, and it must be
        /// serializable by the same serializer for this contract to round-trip.
        /// </summary>
        [DataMember]
        public InvoicePaymentMethod PaymentMethod { get; set; }
    }
}
