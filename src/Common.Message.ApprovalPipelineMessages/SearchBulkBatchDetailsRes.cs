/*
 * Search response with a page of BulkBatchDetailsModel rows and TotalCount.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SearchBulkBatchDetailsRes : TransformResponseBase
    {
        [DataMember]
        public List<BulkBatchDetailsModel> BulkApprovalDetails { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Standalone row type not derived from any entity: a per-row TotalCount plus virtual maker
    /// name, reject reason, nullable batch id and nullable record status.
    /// </summary>
    public class BulkBatchDetailsModel
    {
        [DataMember]
        public int TotalCount { get; set; }
        public virtual string MakerName { get; set; }
        public virtual string RejectReason { get; set; }
        public virtual int? BatchlId { get; set; }
        public virtual int? RecordStatus { get; set; }
    }
}
