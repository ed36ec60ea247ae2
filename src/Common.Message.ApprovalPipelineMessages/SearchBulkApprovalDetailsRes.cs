/*
 * Search response returning a BulkApprovalMaster header, a page of BulkApprovalDetailsModel rows
 * and TotalCount.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SearchBulkApprovalDetailsRes : TransformResponseBase
    {
        [DataMember]
        public BulkApprovalMaster BulkApprovalMaster { get; set; }
        [DataMember]
        public List<BulkApprovalDetailsModel> BulkApprovalDetails { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Extends BulkApprovalDetails with a per-row TotalCount plus maker name, action type,
    /// operation type and reject reason, all virtual so a subclass can override them.
    /// </summary>
    public class BulkApprovalDetailsModel:BulkApprovalDetails
    {
        [DataMember]
        public int TotalCount { get; set; }
        public virtual string MakerName { get; set; }
        public virtual int ActionType { get; set; }
        public virtual int OperationType { get; set; }
        public virtual string RejectReason { get; set; }
    }
}
