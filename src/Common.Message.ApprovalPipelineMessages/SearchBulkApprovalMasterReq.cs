/*
 * Paged search for bulk approval masters by BankId and Id, with Status nullable so it can be left
 * unset.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SearchBulkApprovalMasterReq : SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public int? Status { get; set; }
    }
}
