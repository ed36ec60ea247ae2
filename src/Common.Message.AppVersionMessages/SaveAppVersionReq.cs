/*
 * Request contract whose single serialized member is a whole ApplicationVersion entity to save.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.AppVersionMessages
{
    [DataContract]
    public class SaveAppVersionReq : TransformRequestBase
    {
        [DataMember]
        public ApplicationVersion AppVersion { get; set; }
    }
}
