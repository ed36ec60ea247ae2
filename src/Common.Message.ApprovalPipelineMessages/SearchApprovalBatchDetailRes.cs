/*
 * Search response returning the ApprovalBatch header, one page of SearchApprovalBatchDetail rows,
 * TotalCount, the transaction ids joined into one string, and DecimalFraction, a plain int sent
 * once for the whole page rather than per row.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SearchApprovalBatchDetailRes: TransformResponseBase
    {
        [DataMember]
        public ApprovalBatch ApprovalBatch { get; set; }
        [DataMember]
        public List<SearchApprovalBatchDetail> ApprovalBatchDetail { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public string TxnIdsList { get; set; }
        [DataMember]
        public int DecimalFraction { get; set; }
    }
}
