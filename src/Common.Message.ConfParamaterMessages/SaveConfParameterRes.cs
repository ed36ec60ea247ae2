/*
 * Response to SaveConfParamaterReq, returning a long ParamaterId.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ConfParamaterMessages
{
    [DataContract]
    public class SaveConfParamaterRes : TransformResponseBase
    {
        [DataMember]
        public long ParamaterId { get; set; }
    }
}
