namespace Common.Message.IntegrationMessages.Invoice
{
    public class InvoiceTransactionExData
    {
        public string Title { get; set; }
        public string DisplayData { get; set; }
    }
}
