/*
 * Response contract pairing one ApplicationVersion entity with a separate terminal type name
 * string sent next to it.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.AppVersionMessages
{
    [DataContract]
    public class FetchAppVersionRes : TransformResponseBase
    {
        [DataMember]
        public ApplicationVersion AppVersion { get; set; }
        [DataMember]
        public string TerminalTypeName { get; set; }
    }
}
