/*
 * Search filter for pay-link orders by merchant and terminal, an insertion date window, payment
 * status and merchant reference, plus paging and sorting fields that the caller fills in.
 */
using Common.Message.IntegrationMessages.Invoice;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    [DataContract]
    public class SearchPayLinkOrderReq : TransformRequestBase
    {
        [DataMember]
        public long TerminalId { get; set; }

        [DataMember]
        public decimal MerchantId { get; set; }

        /// <summary>
        /// Date bounds are strings here, unlike the DateTime? bounds in
        /// SearchBulkOrderUploadFileReq, so their format depends on the code that parses them.
        /// </summary>
        [DataMember]
        public string InsertionDateTimeFrom { get; set; }

        [DataMember]
        public string InsertionDateTimeTo { get; set; }

        [DataMember]
        public OrderPaymentStatus? PaymentStatus { get; set; }

        /// <summary>
        /// CurrentPage and PageSize both default to 0 when not set.
        /// </summary>
        [DataMember]
        public int CurrentPage { get; set; }

        [DataMember]
        public int PageSize { get; set; }

        /// <summary>
        /// Column name and direction are free text, and the search that reads them decides which
        /// values it accepts.
        /// </summary>
        [DataMember]
        public string SortCol { get; set; }

        [DataMember]
        public string SortDir { get; set; }

        [DataMember]
        public string MerchantReference { get; set; }
    }
}
