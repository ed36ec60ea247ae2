/*
 * Holds two order-detail replies that share most members. FetchOrderDetailsResponse adds the order
 * key and merchant, terminal and terms data, while GetOrderDetailsResponse drops those and adds
 * RedirectUrl. Neither class is marked DataContract. Dates and times are strings, so their format
 * is set by whatever fills them, and Currency is an int code with CurrencyName as its text.
 */
using Framework.Definitions.PrivoraBill;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    public class FetchOrderDetailsResponse : PrivoraBillResponseBase
    {
        public long OrderId { get; set; }
        /// <summary>
        /// CancelPaymentOrderReq and SendOrderReminderReq both carry an OrderKey string of this
        /// name, beside or instead of the numeric id.
        /// </summary>
        public string OrderKey { get; set; }
        public string OrderUrl { get; set; }
        public string CallBackUrl { get; set; }
        public int Currency { get; set; }
        public string MobileNumber { get; set; }
        public string PayerAddress { get; set; }

        public string PreferredDate { get; set; }

        public string ExpiryDateTime { get; set; }

        /// <summary>
        /// Same name and type as the member set in SavePayLinkOrderReq and returned by
        /// SavePayLinkOrderRes; NumberOfPayment is a separate int.
        /// </summary>
        public int MaxNumberOfPayment { get; set; }

        public string FirstlyOpened { get; set; }
        public string InsertionDate;
        public int NumberOfPayment { get; set; }
        /// <summary>
        /// These three names match what SavePayLinkOrderDocumentReq sends for an order's document,
        /// except that there the path is named DocumentFilePath.
        /// </summary>
        public string DownloadFilePath { get; set; }
        public string FileDescription { get; set; }
        public string DocumentFileName { get; set; }
        public decimal Amount { get; set; }
        public int OrderStatus { get; set; }
        public string PayerName { get; set; }
        public string CurrencyName { get; set; }
        public string BillerRefNumber { get; set; }
        public int NotificationId { get; set; }
        public string NotificationValue { get; set; }
        /// <summary>
        /// TerminalId and MerchantId are strings here, while the requests carry them as long or
        /// decimal, so values are converted when passed back.
        /// </summary>
        public string TerminalId { get; set; }
        public string MerchantId { get; set; }
        public string MerchantName { get; set; }
        public string MerchantAddress { get; set; }
        public int PaymentMethod { get; set; }
        /// <summary>
        /// IsPaid is its own flag beside the int OrderStatus; nothing in this class keeps the two
        /// in step.
        /// </summary>
        public bool IsPaid { get; set; }
        public string TerminalPublicKey { get; set; }
        public string TermsAndConditions { get; set; }
        public bool TermsAndConditionsEnabled { get; set; }
        public string Message { get; set; }

        public string MerchantLogo { get; set; }
        public string CreationTime { get; set; }
        public string Notes { get; set; }
        public string Description { get; set; }

    }
    public class GetOrderDetailsResponse : PrivoraBillResponseBase
    {
        public long OrderId { get; set; }
        public string OrderUrl { get; set; }
        public string CallBackUrl { get; set; }
        public int Currency { get; set; }
        public string MobileNumber { get; set; }
        public string PayerAddress { get; set; }

        public string PreferredDate { get; set; }

        public string ExpiryDateTime { get; set; }

        public int MaxNumberOfPayment { get; set; }

        public string FirstlyOpened { get; set; }
        public string InsertionDate;
        public int NumberOfPayment { get; set; }
        public string DownloadFilePath { get; set; }
        public string FileDescription { get; set; }
        public string DocumentFileName { get; set; }
        public decimal Amount { get; set; }
        public int OrderStatus { get; set; }
        public string PayerName { get; set; }
        public string CurrencyName { get; set; }
        public string BillerRefNumber { get; set; }
        public int NotificationId { get; set; }
        public string NotificationValue { get; set; }
        public string RedirectUrl { get; set; }
        public string Notes { get; set; }
        public string Description { get; set; }
        public string Message { get; set; }

    }
}
