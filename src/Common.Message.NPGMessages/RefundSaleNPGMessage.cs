/*
 * Carries a sale refund request and its reply between services as serializable data contracts. The
 * request bundles the original Transaction record, the amount, the refund details and card data:
 * PAN, expiry, CVV, track 2, PIN block and chip data. The reply returns an external transaction id
 * with a Transaction.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.NPGMessages
{
    [DataContract]
    public class RefundSaleNPGReq : TransformRequestBase
    {
        [DataMember]
        public Transaction Transaction { get; set; }

        [DataMember]
        public string PAN { get; set; }

        [DataMember]
        public string DateExpiration { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public string CVV { get; set; }

        [DataMember]
        public RefundTransactionDetails RefundTransactionDetails { get; set; }

        [DataMember]
        public string ICCardSystemRelatedData { get; set; }

        [DataMember]
        public string PinBlock { get; set; }

        [DataMember]
        public string Track2Data { get; set; }

        /// <summary>
        /// Plain long id of a communication log entry, sent with the rest of the request.
        /// </summary>
        [DataMember]
        public long CurrentCommunicationLog { get; set; }
    }

    [DataContract]
    public class RefundSaleNPGRes : TransformResponseBase
    {
        /// <summary>
        /// Kept as a string, so no numeric format is enforced on the external id.
        /// </summary>
        [DataMember]
        public string ExternalTxnId { get; set; }

        [DataMember]
        public Transaction Transaction { get; set; }
    }
}
