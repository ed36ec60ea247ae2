/*
 * Request for a bulk approval made of ApprovalIds as strings, a separate ApprovalCount, an int
 * status code and IsQueued. Nothing here keeps ApprovalCount equal to the list's length.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SaveBulkApprovalMasterDetailsReq : TransformRequestBase
    {
        [DataMember]
        public List<string> ApprovalIds { get; set; }
        [DataMember]
        public int ApprovalCount { get; set; }
        [DataMember]
        public int BulkApprovalStatus { get; set; }
        [DataMember]
        public bool IsQueued { get; set; }
    }
}
