/*
 * Empty response contract; it carries only what TransformResponseBase defines.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.AppVersionMessages
{
    [DataContract]
    public class AssignAppVersionToTerminalsRes : TransformResponseBase
    {
    }
}
