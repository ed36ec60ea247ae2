/*
 * Request carrying two long ids, Id and BulkApprovalMasterId, both defaulting to zero when unset.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class FetchBulkApprovalDetailsReq : TransformRequestBase
    {
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public long BulkApprovalMasterId { get; set; }
    }
}
