/*
 * Reply to saving a pay-link order; the new OrderId comes back as a string, not a long.
 */
using Framework.Definitions.PrivoraBill;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    public class SavePayLinkOrderRes : PrivoraBillResponseBase
    {
        public string OrderId { get; set; }

        public string OrderUrl { get; set; }
        public int MaxNumberOfPayment { get; set; }
    }
}
