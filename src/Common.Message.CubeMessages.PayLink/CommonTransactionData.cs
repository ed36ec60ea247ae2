/*
 * Holds one transaction's display and refund data: card and sender details, amounts, scheme
 * references, refund state and an icon. It has no logic. Every member is a public auto-property,
 * so callers fill and read it directly, and no member depends on another.
 */
using Common.Constants;
using Framework.Definitions.ExceptionHandling;

namespace Common.Message.CubeMessages.PayLink
{
    public class CommonTransactionData
    {
        public string TransactionChannel { get; set; }
        public string CardNo { set; get; }
        public string SenderName { set; get; }
        public string CardType { get; set; }
        /// <summary>
        /// Amnt, AmountTrxn, FeeAmnt and TipAmnt are strings, as are RemainingRefundAmount and
        /// RelatedTxnTotalAmount further down. Any arithmetic or comparison needs the caller to
        /// parse them, and nothing here checks their format.
        /// </summary>
        public string Amnt { set; get; }
        public string AmountTrxn { get; set; }
        public string FeeAmnt { set; get; }
        public string TipAmnt { set; get; }
        public string Status { set; get; }
        public string Currency { set; get; }
        public string TransType { set; get; }
        public bool IsPointTrasnaction { get; set; }
        public string STAN { get; set; }
        public string RRN { get; set; }
        public string MerchantReference { get; set; }
        public string ReceiptNo { get; set; }
        public string MobileNumber { get; set; }
        public string TransactionId { get; set; }

        public string ExternalTxnId { get; set; }
        public string TxnDateTime { set; get; }
        public bool IsRefundEnabled { set; get; }
        public string ResCodeDesc { get; set; }
        public bool IsSend { set; get; }
        public bool ISForceSendCVCForRefund { get; set; }
        public bool HasToken { get; set; }
        public string AuthCode { get; set; }
        public int RefundButton { set; get; }
        public string RemainingRefundAmount { set; get; }
        /// <summary>
        /// TerminalId is a decimal, unlike the string ids elsewhere in the class. A terminal id
        /// with letters cannot be held here, and leading zeros are lost.
        /// </summary>
        public decimal TerminalId { set; get; }

        /// <summary>
        /// The refund fields are independent values. Setting IsRefund to false does not clear
        /// RefundReason, RefundSource or OriginalTxnId.
        /// </summary>
        public bool IsRefund { set; get; }
        public string RefundReason { set; get; }
        public string RefundSource { set; get; }
        public string RefundUserCreator { set; get; }
        public string OriginalTxnId { set; get; }

        public TxnIcon TxnIcon { get; set; }

        public bool IsMustVoidTotalAmount { get; set; }
        public bool IsCardPresent { get; set; }

        public string RelatedTxnTotalAmount { get; set; }
    }
}
