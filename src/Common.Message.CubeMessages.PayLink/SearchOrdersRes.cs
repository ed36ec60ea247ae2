/*
 * Response contract for an order search, returning the list of orders, the total match count, and
 * counts with amounts for paid, partially paid and due orders.
 */
using Common.Message.IntegrationMessages.Invoice;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class SearchOrdersRes : PayLinkResponseBase
    {
        [DataMember]
        public List<PaymentOrderModel> OrdersList { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public int TotalPaidCount { get; set; }
        [DataMember]
        public decimal TotalPaidAmount { get; set; }
        [DataMember]
        public int TotalPartiallyPaidCount { get; set; }
        [DataMember]
        public decimal TotalPartiallyPaidAmount { get; set; }
        [DataMember]
        public int TotalDueCount { get; set; }
        [DataMember]
        public decimal TotalDueAmount { get; set; }
    }

    /// <summary>
    /// PaymentOrderModel extends PaymentOrderSearchModel with a CreationDate string and carries no
    /// DataContract attribute.
    /// </summary>
    public class PaymentOrderModel : PaymentOrderSearchModel
    {
        public string CreationDate { get; set; }
    }
}
