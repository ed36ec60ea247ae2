/*
 * Selects one ConfParameter, carrying both a numeric Id and a ParamKey; the Id is 0 when unset.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ConfParamaterMessages
{
    [DataContract]
    public class FetchConfParamReq : TransformRequestBase
    {
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public string ParamKey { get; set; }
    }
}
