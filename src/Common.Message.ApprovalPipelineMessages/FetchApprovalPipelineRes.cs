/*
 * Response returning an ApprovalPipeline with a list of DataAudit field changes, a maker name, a
 * destination and ChildId, a nullable long so an absent child differs from zero.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class FetchApprovalPipelineRes : TransformResponseBase
    {
        [DataMember]
        public ApprovalPipeline Pipeline { get; set; }
        [DataMember]
        public List<DataAudit> DataAuditList { get; set; }
        [DataMember]
        public string MakerFullName { get; set; }
        [DataMember]
        public long? ChildId { get; set; }
        [DataMember]
        public string Destination { get; set; }
    }
}
