/*
 * Response returning a long TicketId and a string BatchNo for the saved batch.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SaveApprovalBatchRes : TransformResponseBase
    {
        [DataMember]
        public long TicketId { get; set; }
        [DataMember]
        public string BatchNo { get; set; }
    }
}
