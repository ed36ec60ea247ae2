/*
 * Response contract for a confirmed refund transfer. It returns the system transaction id, the
 * action and authorization codes, external and reference ids, the date and receipt, the receiver
 * account, name and scheme, the merchant, system and network references, a refund-enabled flag and
 * a decimal fraction count.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class ConfirmRefundTransferPayLinkRes : PayLinkResponseBase
    {
        [DataMember]
        public int SystemTxnId { get; set; }
        [DataMember]
        public string ActionCode { get; set; }
        [DataMember]
        public string AuthCode { get; set; }
        [DataMember]
        public string ExternalTxnId { get; set; }
        [DataMember]
        public string RefNumber { get; set; }
        [DataMember]
        public string TxnDate { get; set; }
        [DataMember]
        public string ReceiptNumber { get; set; }
        [DataMember]
        public string ReceiverAccountNumber { get; set; }
        [DataMember]
        public string ReceiverName { get; set; }
        [DataMember]
        public string ReceiverScheme { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public long SystemReference { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }
        [DataMember]
        public bool IsEnableRefund { get; set; }
        /// <summary>
        /// The response carries no amount, so DecimalFraction stands alone as an int.
        /// </summary>
        [DataMember]
        public int DecimalFraction { get; set; }
    }
}
