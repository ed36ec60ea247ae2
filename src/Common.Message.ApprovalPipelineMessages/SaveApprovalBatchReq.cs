/*
 * Request to save a batch: TxnList is one string rather than a list, IsSettle is a flag, and
 * ParentId is an optional int.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SaveApprovalBatchReq : TransformRequestBase
    {
        [DataMember]
        public string TxnList { get; set; }
        [DataMember]
        public bool IsSettle { get; set; }
        [DataMember]
        public int? ParentId { get; set; }
    }
}
