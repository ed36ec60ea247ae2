/*
 * Request for one approval pipeline entry by long PipelineId and BankId, plus a
 * NotAllowLocalization flag that defaults to false.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class FetchApprovalPipelineReq : TransformRequestBase
    {
        [DataMember]
        public long PipelineId { get; set; }
        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public bool NotAllowLocalization { get; set; }
    }
}
