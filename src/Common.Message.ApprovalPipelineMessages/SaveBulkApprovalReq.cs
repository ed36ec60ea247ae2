/*
 * Request acting on one bulk approval master by id, with an int BulkStatus, a RejectReason string
 * that may be null and an IsFromWorkProcess flag that defaults to false.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SaveBulkApprovalReq: TransformRequestBase
    {
        [DataMember]
        public long BulkApprovalMasterId { get; set; }
        [DataMember]
        public int BulkStatus { get; set; }
        [DataMember]
        public string RejectReason { get; set; }
        [DataMember]
        public bool IsFromWorkProcess { get; set; }
    }
}
