/*
 * Returns a TransactionSearchList of InvoiceTransactionExData entries and a separate int
 * TotalCount.
 */
using System.Collections.Generic;

namespace Common.Message.IntegrationMessages.Invoice
{
    public class SearchInvoiceTransactionsExRes : InvoiceIntegrationResponseBase
    {
        public int TotalCount { get; set; }
        public List<InvoiceTransactionExData> TransactionSearchList { get; set; }
    }
}
