/*
 * Paged search for approval batches; the nullable members may be null, while BatchId and the user
 * ids default to zero.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SearchApprovalBatchReq : SearchRequestBase
    {
        [DataMember]
        public long BatchId { get; set; }
        [DataMember]
        public string BatchNo { get; set; }
        [DataMember]
        public int? TransactionId { get; set; }
        [DataMember]
        public long MakerUserId { get; set; }
        [DataMember]
        public long CheckerUserId { get; set; }
        [DataMember]
        public int? StatusId { get; set; }
        /// <summary>
        /// Data member names follow the property names, so these two travel as lowercase startDate
        /// and endDate.
        /// </summary>
        [DataMember]
        public DateTime? startDate { get; set; }
        [DataMember]
        public DateTime? endDate { get; set; }
    }
}
