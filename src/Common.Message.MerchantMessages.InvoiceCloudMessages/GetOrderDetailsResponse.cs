/*
 * Flat response describing one order: its link and callback URLs, payer and notification details,
 * payment limits and counters, attached document, status and merchant reference, with every date
 * carried as a string.
 */
using Framework.Definitions.Transform;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    public class GetOrderDetailsResponse : TransformResponseBase
    {
        public string Message { get; set; }
        public long OrderId { get; set; }
        public string OrderUrl { get; set; }
        public string CallBackUrl { get; set; }
        public int Currency { get; set; }
        public string MobileNumber { get; set; }
        public string PayerAddress { get; set; }
        /// <summary>
        /// PreferredDate, ExpiryDateTime, FirstlyOpened and LastSeen are strings, so their format
        /// is set by whatever fills them in, not by this type.
        /// </summary>
        public string PreferredDate { get; set; }
        public string ExpiryDateTime { get; set; }
        public int MaxNumberOfPayment { get; set; }
        public string FirstlyOpened { get; set; }
        public int NumberOfPayment { get; set; }
        public string DownloadFilePath { get; set; }
        public string FileDescription { get; set; }
        public string DocumentFileName { get; set; }
        /// <summary>
        /// Declared as a public field rather than a property, so code that reads only properties
        /// does not see it.
        /// </summary>
        public string InsertionDate;
        public decimal Amount { get; set; }
        public int OrderStatus { get; set; }
        public string PayerName { get; set; }
        public string CurrencyName { get; set; }
        public string BillerRefNumber { get; set; }
        public int NotificationId { get; set; }
        public string NotificationValue { get; set; }
        public string RedirectUrl { get; set; }
        public int MerchantRefId { get; set; }
        /// <summary>
        /// Nullable, unlike the other numeric members, so an order can come back with no BankId.
        /// </summary>
        public long? BankId { get; set; }
        public string LastSeen { get; set; }
    }
}
