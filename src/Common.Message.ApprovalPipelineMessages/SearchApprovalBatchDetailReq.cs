/*
 * Paged search for batch detail rows by BatchId, TxnId, MerchantRefId and TerminalNodeId; none is
 * nullable, so any left unset arrives as zero.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SearchApprovalBatchDetailReq: SearchRequestBase
    {
        [DataMember]
        public int BatchId { get; set; }
        [DataMember]
        public long TxnId { get; set; }
        [DataMember]
        public int MerchantRefId { get; set; }
        [DataMember]
        public int TerminalNodeId { get; set; }
    }
}
