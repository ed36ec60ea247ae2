/*
 * Request contract for ordering a Privora code. It carries the order id, the amount, payer and
 * customer contact details, a notification value and a DataSerialized string.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;

    [DataContract]
    public class OrderPrivoraCodeRequest : PayLinkRequestBase
    {
        /// <summary>
        /// OrderId is an int here but a string in PayPrivoraCodeOrderReq, so values cannot move
        /// between the two contracts without conversion.
        /// </summary>
        [DataMember]
        public int OrderId { get; set; }
        [DataMember]
        public string NotificationValue { get; set; }
        [DataMember]
        public string PayerName { get; set; }
        [DataMember]
        public string POID { get; set; }
        [DataMember]
        public string DataSerialized { get; set; }
        [DataMember]
        public string CustomerEmail { get; set; }
        [DataMember]
        public string CustomerMobile { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
    }
}
