/*
 * Empty response; it carries only what TransformResponseBase defines.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SaveBulkApprovalRes : TransformResponseBase
    {
    }
}
