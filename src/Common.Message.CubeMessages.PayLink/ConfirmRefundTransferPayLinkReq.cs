/*
 * Request contract for confirming a refund transfer. It carries the transaction id and reference
 * number, two decimal amounts, a refund reason, card details, the system, network and merchant
 * references, the card holder name and an optional push order id.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class ConfirmRefundTransferPayLinkReq : PayLinkRequestBase
    {
        [DataMember]
        public int TxnId { get; set; }
        [DataMember]
        public string RefNumber { get; set; }
        [DataMember]
        public decimal AmountTrxn { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string RefundReason { get; set; }
        [DataMember]
        public string PAN { get; set; }
        [DataMember]
        public string DateExpiration { get; set; }
        [DataMember]
        public string CVV2 { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }
        [DataMember]
        public int SystemReference { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public string CardHolderName { get; set; }
        /// <summary>
        /// PushOrderId is nullable, so null stays distinct from an order id of 0.
        /// </summary>
        [DataMember]
        public long? PushOrderId { get; set; }
    }
}
