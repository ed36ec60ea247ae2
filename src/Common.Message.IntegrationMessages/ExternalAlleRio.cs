/*
 * Snake_case request and response shapes for the AlleRio calls: request to pay, transaction
 * notification, order inquiry, latest-order inquiry, transaction inquiry and inquire-latest.
 * Requests derive from an empty base, and responses derive from AlleRioResponseBase, which adds
 * detail, a numeric status and a message to every reply. Optional reply values are nullable, so a
 * missing field stays null rather than becoming zero or false.
 */
namespace Common.Message.IntegrationMessages
{

    using System;
    using Common.Constants;

    public class AlleRioRequestBase
    {
    }

    public class AlleRioResponseBase
    {
        /// <summary>
        ///  Status -> E:Error / L:Live / W: WaitPayment
        /// </summary>
        public string detail { get; set; }

        /// <summary>
        /// status is numeric, unlike the letter codes documented on detail.
        /// </summary>
        public int status { get; set; }

        /// <summary>
        ///  payment error message from pay mob
        /// </summary>
        public string message { get; set; }
    }

    public class RequestToPayReq : AlleRioRequestBase
    {
        /// <summary>
        /// Amounts travel as whole long values named in cents, so 25.50 would be sent as 2550, and
        /// the currency is a separate string.
        /// </summary>
        public long amount_cents { get; set; }
        public string currency { get; set; }
        public string merchant_id { get; set; }
        public string merchant_order_id { get; set; }
        public string wallet_notification { get; set; }
    }

    public class RequestToPayRes : AlleRioResponseBase
    {
        public string id { get; set; }
        public DateTime? created_at { get; set; }
        public long? amount_cents { get; set; }
        public string currency { get; set; }
        public string merchant_order_id { get; set; }
        public string wallet_notification { get; set; }
        /// <summary>
        /// paid_amount_cents is reported apart from amount_cents and stays null when the reply
        /// omits it.
        /// </summary>
        public long? paid_amount_cents { get; set; }
    }

    public class TransactionNotificationReq : AlleRioRequestBase
    {
        public string order_id { get; set; }
        public string merchant_id { get; set; }
        public string migs_response { get; set; }
        public string card_number { get; set; }
        public string retrieval_ref_no { get; set; }
        public string hmac { get; set; }

        /// <summary>
        /// IsPMW is a PascalCase plain bool, unlike the snake_case fields beside it, so it is false
        /// unless set and keeps its own casing under name-based serialization.
        /// </summary>
        public bool IsPMW { get; set; }
    }

    public class TransactionNotificationRes : AlleRioResponseBase
    {
        public string ack { get; set; }
    }

    public class LatestOrderInquiryReq : AlleRioRequestBase
    {
        public string merchant_id { get; set; }
    }

    /// <summary>
    /// RequestToPayRes, LatestOrderInquiryRes and OrderInquiryRes declare identical fields but
    /// share no common type for them, so each one must be edited separately.
    /// </summary>
    public class LatestOrderInquiryRes : AlleRioResponseBase
    {
        /// <summary>
        /// AlleRio ExternalTxnId
        /// </summary>
        public string id { get; set; }
        public DateTime? created_at { get; set; }
        public long? amount_cents { get; set; }
        public string currency { get; set; }
        public string merchant_order_id { get; set; }
        public string wallet_notification { get; set; }
        public long? paid_amount_cents { get; set; }
    }

    public class OrderInquiryReq : AlleRioRequestBase
    {
        public string order_id { get; set; }
    }

    public class OrderInquiryRes : AlleRioResponseBase
    {
        /// <summary>
        /// AlleRio ExternalTxnId
        /// </summary>
        public string id { get; set; }
        public DateTime? created_at { get; set; }
        public long? amount_cents { get; set; }
        public string currency { get; set; }
        public string merchant_order_id { get; set; }
        public string wallet_notification { get; set; }
        public long? paid_amount_cents { get; set; }
    }

    public class TransactionInquiryReq : AlleRioRequestBase
    {
        public string reference_number { get; set; }
    }

    /// <summary>
    /// TransactionInquiryRes and InquireLatestRes carry identical fields. success, is_void and
    /// is_refund are nullable bools, so null means the reply did not state them rather than false.
    /// </summary>
    public class TransactionInquiryRes : AlleRioResponseBase
    {
        public string id { get; set; }
        public long? amount_cents { get; set; }
        public bool? success { get; set; }
        public DateTime? created_at { get; set; }
        public string currency { get; set; }
        public bool? is_void { get; set; }
        public bool? is_refund { get; set; }
        public long? refunded_amount_cents { get; set; }
        public string order_id { get; set; }
        public long? profile_id { get; set; }
        public string reference_number { get; set; }
        public string wallet_notification { get; set; }
        public string approval_code { get; set; }
    }

    public class InquireLatestReq : AlleRioRequestBase
    {
        /// <summary>
        /// AlleRio merchantId
        /// </summary>
        public string merchant_id { get; set; }
    }

    public class InquireLatestRes : AlleRioResponseBase
    {
        public string id { get; set; }
        public long? amount_cents { get; set; }
        public bool? success { get; set; }
        public DateTime? created_at { get; set; }
        public string currency { get; set; }
        public bool? is_void { get; set; }
        public bool? is_refund { get; set; }
        public long? refunded_amount_cents { get; set; }
        public string order_id { get; set; }
        public long? profile_id { get; set; }
        public string reference_number { get; set; }
        public string wallet_notification { get; set; }
        public string approval_code { get; set; }
    }
}
