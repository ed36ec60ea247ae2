/*
 * Request to save an ApprovalPipeline entity, with an IsQueued flag that stays false unless the
 * caller sets it.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SaveApprovalPipelineReq : TransformRequestBase
    {
        [DataMember]
        public ApprovalPipeline Pipeline { get; set; }
        [DataMember]
        public bool IsQueued { get; set; }
    }
}
