/*
 * Paged search over the bulk approval detail rows of one master and bank; Status and ValidRecord
 * are nullable, so each can be left null instead of holding a concrete value.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SearchBulkApprovalDetailsReq : SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public long BulkApprovalMasterId { get; set; }
        [DataMember]
        public int? Status { get; set; }
        [DataMember]
        public bool? ValidRecord { get; set; }
    }
}
