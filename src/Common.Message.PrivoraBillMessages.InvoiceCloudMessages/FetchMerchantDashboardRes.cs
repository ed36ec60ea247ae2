/*
 * Holds two replies: an empty reply for order reminders and the dashboard totals, split into paid
 * and unpaid amounts and counts. Neither class is marked DataContract.
 */
using Framework.Definitions.PrivoraBill;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    public class SendOrderReminderRes : PrivoraBillResponseBase
    {

    }

    public class FetchMerchantDashboardRes : PrivoraBillResponseBase
    {
        public decimal TotalAmountPaid { get; set; }
        public decimal TotalAmountNotPaid { get; set; }
        public int TotalCountNotPaid { get; set; }
        public int TotalCountPaid { get; set; }
        public int TotalCountInvoices { get; set; }
    }
}
