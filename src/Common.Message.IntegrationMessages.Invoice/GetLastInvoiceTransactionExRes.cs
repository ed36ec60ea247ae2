/*
 * Returns its result as a single DisplayData string on top of the base.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class GetLastInvoiceTransactionExRes : InvoiceIntegrationResponseBase
    {
        public string DisplayData { get; set; }
    }
}
