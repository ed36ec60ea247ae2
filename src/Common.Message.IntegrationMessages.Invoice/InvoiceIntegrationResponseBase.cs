/*
 * Common result fields on the invoice responses: a success flag, a message and a numeric error
 * ticket that is 0 when unset.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class InvoiceIntegrationResponseBase
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public long ErrorTicket { get; set; }
    }
}
