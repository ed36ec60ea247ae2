/*
 * Search response with a page of SearchApprovalPipeline rows, TotalCount, and a separate list of
 * SearchApprovalPipelineId entries for the waiting ids.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SearchApprovalPipelineRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchApprovalPipeline> ApprovalPipelines { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public List<SearchApprovalPipelineId> ApprovalPipelinesWaitingIds { get; set; }
    }
}
