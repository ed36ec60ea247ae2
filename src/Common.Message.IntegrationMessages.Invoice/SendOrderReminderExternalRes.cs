/*
 * Adds no members to InvoiceIntegrationResponseBase, so only the base's fields come back.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class SendOrderReminderExternalRes : InvoiceIntegrationResponseBase
    {
    }
}
