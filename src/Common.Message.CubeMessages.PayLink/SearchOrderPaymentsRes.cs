/*
 * Response contract returning the payments found for an order as a list of
 * PaymentOrderTransactionSearchModel entries.
 */
using Common.Message.IntegrationMessages.Invoice;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class SearchOrderPaymentsRes : PayLinkResponseBase
    {
        [DataMember]
        public List<PaymentOrderTransactionSearchModel> OrderPaymentsList { get; set; }
    }  
}
