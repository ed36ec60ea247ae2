/*
 * Request contract for a paged order search. It filters by an insertion date range given as
 * strings, an optional payment status and a merchant reference, and sorts by a named column and
 * direction.
 */
using Common.Message.IntegrationMessages.Invoice;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class SearchOrdersReq : PayLinkRequestBase
    {
        [DataMember]
        public string InsertionDateTimeFrom { get; set; }
        [DataMember]
        public string InsertionDateTimeTo { get; set; }
        /// <summary>
        /// PaymentStatus is nullable, so null stays distinct from every OrderPaymentStatus value.
        /// </summary>
        [DataMember]
        public OrderPaymentStatus? PaymentStatus { get; set; }
        [DataMember]
        public int CurrentPage { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string SortCol { get; set; }
        [DataMember]
        public string SortDir { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public bool IncludeAll { get; set; }
    }
}
