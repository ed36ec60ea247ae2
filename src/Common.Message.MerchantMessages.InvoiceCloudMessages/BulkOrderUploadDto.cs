using Common.DbPropertyLayer;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    /// <summary>One order of an uploaded bulk order file: its CSV fields as read, and the terminal once it is found.</summary>
    public class BulkOrderUploadDto
    {
        public string TerminalId { get; set; }
        /// <summary>
        /// Null until the terminal named by TerminalId is found.
        /// </summary>
        public Terminal Terminal { get; set; }
        public string PayerName { get; set; }
        /// <summary>
        /// Amount, ExpiryDateTime and MaxNumberOfPayment stay raw strings as read from the CSV;
        /// nothing here parses them.
        /// </summary>
        public string Amount { get; set; }
        public string Currency { get; set; }
        public string ExpiryDateTime { get; set; }
        public string MaxNumberOfPayment { get; set; }
        public string Message { get; set; }
        public string NotificationMethod { get; set; }
        public string NotificationValue { get; set; }
        public string BillerRefNumber { get; set; }
        public string CallBackUrl { get; set; }
        /// <summary>
        /// RowNumber and OriginalData keep the row's position and text as read.
        /// </summary>
        public int RowNumber { get; set; }
        public string OriginalData { get; set; }
    }
}
