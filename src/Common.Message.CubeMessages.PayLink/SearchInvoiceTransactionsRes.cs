/*
 * Response contract that returns a list of TransactionItem rows, a TotalCount and a preformatted
 * TotalAmount string.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Common.Message.IntegrationMessages.Invoice;

    [DataContract]
    public class SearchInvoiceTransactionsRes : PayLinkResponseBase
    {
        [DataMember]
        public List<TransactionItem> TransactionSearchList { get; set; }

        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public string TotalAmount { get; set; }

    }
}
