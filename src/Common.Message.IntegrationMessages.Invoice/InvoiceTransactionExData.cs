/*
 * Pairs a Title with a list of InvoiceDisplayData entries taken from the PayLink messages
 * namespace.
 */
using System.Collections.Generic;
using Common.Message.CubeMessages.PayLink;

namespace Common.Message.IntegrationMessages.Invoice
{
    public class InvoiceTransactionExData
    {
        public string Title { get; set; }
        public List<InvoiceDisplayData> DisplayData { get; set; }
    }
}
