/*
 * Paged search whose only added criterion, Ids, is one string rather than a list.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SearchBulkBatchDetailsReq : SearchRequestBase
    {
        [DataMember]
        public string Ids { get; set; }
    }
}
