/*
 * Reply to saving an order document; it adds nothing to its base.
 */
using Framework.Definitions.PrivoraBill;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    public class SavePayLinkOrderDocumentRes : PrivoraBillResponseBase
    {
    }
}
