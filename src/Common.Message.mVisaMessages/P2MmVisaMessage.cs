/*
 * A payment request wrapping an ISO message, its reply carrying a raw response buffer, and a
 * refund request. Of these, only the refund request is marked as a data contract. Instead of an
 * ISO message, it carries the original Transaction, the amount and the refund details.
 */
using Common.DbPropertyLayer;
using Common.Message.IntegrationMessages;
using Framework.Definitions;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.mVisaMessages
{
    public class P2MmVisaReq : TransformRequestBase
    {
        public ExternalResponseBase IsoMessage { get; set; }
    }

    [DataContract]
    public class P2MRefundmVisaReq : TransformRequestBase
    {
        [DataMember]
        public Transaction Transaction { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public RefundTransactionDetails RefundTransactionDetails { get; set; }
    }

    public class P2MmVisaRes : TransformResponseBase
    {
        /// <summary>
        /// A raw byte buffer, with no length or encoding recorded alongside it.
        /// </summary>
        public byte[] ResponseMessageBuffer { get; set; }
    }
}
