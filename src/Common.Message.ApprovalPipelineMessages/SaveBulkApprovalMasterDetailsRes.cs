/*
 * Response returning two long ids from a bulk approval save: a TicketId and the
 * BulkApprovalMasterId.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SaveBulkApprovalMasterDetailsRes: TransformResponseBase
    {
        [DataMember]
        public long TicketId { get; set; }
        [DataMember]
        public long BulkApprovalMasterId { get; set; }
    }
}
