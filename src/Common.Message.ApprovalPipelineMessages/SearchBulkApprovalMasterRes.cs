/*
 * Search response with a page of BulkApprovalMasterModel rows and TotalCount.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SearchBulkApprovalMasterRes : TransformResponseBase
    {
        [DataMember]
        public List<BulkApprovalMasterModel> BulkApprovalMasters { get; set; }
        [DataMember]
        public int TotalCount { get; set; }

    }
    /// <summary>
    /// Adds only a TotalCount to BulkApprovalMaster, so each row can carry a count beside the
    /// response-level one.
    /// </summary>
    public class BulkApprovalMasterModel: BulkApprovalMaster
    {
        [DataMember]
        public int TotalCount { get; set; }
    }
}
