/*
 * Search response returning a page of SearchApprovalBatch rows with TotalCount, a separate list of
 * SearchApprovalBatchId entries for waiting batches, and a DecimalFraction int sent once for the
 * page.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SearchApprovalBatchRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchApprovalBatch> ApprovalBatch { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public List<SearchApprovalBatchId> ApprovalBatchWaitingIds { get; set; }
        [DataMember]
        public int DecimalFraction { get; set; }
    }
}
