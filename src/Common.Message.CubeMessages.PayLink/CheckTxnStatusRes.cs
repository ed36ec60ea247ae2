/*
 * Response contract for a transaction status check. It reports payment state through several
 * flags: IsPaid, IsTahweelPaid, IsMoMoPayPaid, IsMVisaPaid, IsAlreadyPaid, IsCancelled and
 * IsReachedMaxNumOfPayment. It also carries a Reason text and the transaction's identifiers,
 * payer, scheme, amount and dates.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckTxnStatusRes: PayLinkResponseBase
    {
        [DataMember]
        public bool IsPaid { get; set; }
        [DataMember]
        public bool IsTahweelPaid { get; set; }
        [DataMember]
        public bool IsMoMoPayPaid { get; set; }
        [DataMember]
        public bool IsMVisaPaid { get; set; }
        [DataMember]
        public string ExternalTxnId { get; set; }
        [DataMember]
        public long CubeTxnId { get; set; }
        [DataMember]
        public string PaidThrough { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public string Payer { get; set; }
        [DataMember]
        public string PayerName { get; set; }
        /// <summary>
        /// Date is nullable, so a response can leave it unset as null, while TxnDate carries a date
        /// as free text.
        /// </summary>
        [DataMember]
        public DateTime? Date { get; set; }
        /// <summary>
        /// SystemReference is a long here, although CheckTxnStatusReq sends it as an int. A value
        /// above the int range can therefore be returned but cannot be sent back in that request.
        /// </summary>
        [DataMember]
        public long SystemReference { get; set; }
        [DataMember]
        public string Scheme { get; set; }
        [DataMember]
        public string TxnDate { get; set; }   
        [DataMember]
        public int AmountTrxn { get; set; }
        [DataMember]
        public string SystemTxnId { get; set; }
        [DataMember]
        public bool IsReachedMaxNumOfPayment { get; set; }
        [DataMember]
        public bool IsAlreadyPaid { get; set; }

        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string Reason { get; set; }

    }
}
