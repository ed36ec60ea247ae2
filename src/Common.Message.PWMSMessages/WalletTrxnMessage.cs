/*
 * Request and reply for a wallet transaction. The request carries acceptor and terminal ids as
 * decimals and the transaction, fee and tip amounts as ints, with a currency code, sender and
 * receiver mobile numbers and names. Refund fields (original transaction id, reason, source and
 * creator) are strings or nullable ints, so a call that is not a refund can leave them empty. The
 * reply returns a middleware action code and message, a numeric reference number, a log buffer and
 * a multi-refund flag.
 */
using Framework.Definitions;
using Framework.Definitions.Cube;
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Common.Message.PWMSMessages
{
    [DataContract]
    public class WalletTrxnReq: CubeRequestBase
    {
        [DataMember]
        public string ServiceCode { get; set; }

        [DataMember]
        public string SecureHash { get; set; }

        [DataMember]
        public decimal CardAcceptorTerminalID { get; set; }

        [DataMember]
        public decimal CardAcceptorIDcode { get; set; }

        [DataMember]
        public string DateTimeLocalTrxn { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public string OrderId { get; set; }

        /// <summary>
        /// Int, not decimal like the amounts in CheckMerchantLimitReq, so only whole values can be
        /// carried.
        /// </summary>
        [DataMember]
        public int AmountTrxn { get; set; }

        [DataMember]
        public int FeeAmount { get; set; }

        [DataMember]
        public int TipAmount { get; set; }

        [DataMember]
        public string CurrencyCodeTrxn { get; set; }

        [DataMember]
        public string SenderMobileNumber { get; set; }

        [DataMember]
        public decimal SenderTerminalID { get; set; }

        [DataMember]
        public decimal SenderIDcode { get; set; }

        [DataMember]
        public string ReceiverMobileNumber { get; set; }

        [DataMember]
        public string OriginalTahweelTransactionId { get; set; }

        [DataMember]
        public string SenderName { get; set; }

        [DataMember]
        public string ReceiverName { get; set; }

        [DataMember]
        public Int32 PWMSTxnId { get; set; }

        [DataMember]
        public string TahweelSchemeName { get; set; }

        [DataMember]
        public string RefundReason { get; set; }

        /// <summary>
        /// Nullable, so an absent refund source stays distinct from a source of zero.
        /// </summary>
        [DataMember]
        public int? RefundSource { get; set; }

        [DataMember]
        public int? RefundUserCreatorId { get; set; }

        [DataMember]
        public string CashTxnTerminalId { get; set; }

        [DataMember]
        public bool IsLogForBusinessExp { get; set; }

        [DataMember]
        public string PayerAccount { get; set; }

        [DataMember]
        public string AdditionalDataField { get; set; }
    }

    [DataContract]
    public class WalletTrxnRes : CubeResponseBase
    {
        [DataMember]
        public string MWActionCode { get; set; }

        [DataMember]
        public string MWMessage { get; set; }

        /// <summary>
        /// Int64 here, while the request's ReferenceNumber is a string, so one cannot be assigned
        /// to the other directly.
        /// </summary>
        [DataMember]
        public Int64 ReferenceNumber { get; set; }

        /// <summary>
        /// A StringBuilder, so log text can be appended in several steps before the reply goes out.
        /// </summary>
        [DataMember]
        public StringBuilder MessageToBeLogged { get; set; }

        [DataMember]
        public bool EnableMultiRefundPerBank { get; set; }
    }
}
