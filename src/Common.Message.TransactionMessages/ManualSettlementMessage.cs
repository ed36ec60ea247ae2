/*
 * Request and empty reply for approving or rejecting the manual settlement of batches. All batch
 * ids travel in one string, and the approval outcome is an int sent with a reject reason string.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class ManualSettlementReq: TransformRequestBase
    {
        [DataMember]
        public string BatchIdsList { get; set; }

        [DataMember]
        public string RejectReason { get; set; }

        [DataMember]
        public int ApprovalStatus { get; set; }
    }

    [DataContract]
    public class ManualSettlementRes : TransformResponseBase
    {
    }
}
