/*
 * Returns a single long Id after a ConfParameter save.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ConfParamaterMessages
{
    [DataContract]
    public class SaveConfParamRes : TransformResponseBase
    {
        [DataMember]
        public long Id { get; set; }
    }
}
