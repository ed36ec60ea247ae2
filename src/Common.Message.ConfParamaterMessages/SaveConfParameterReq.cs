/*
 * Another save request for a ConfParameter, holding the record in Paramater without any template
 * flag.
 */
using Common.DbPropertyLayer;
using Framework.Definitions;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ConfParamaterMessages
{
    [DataContract]
    public class SaveConfParamaterReq : TransformRequestBase
    {
        [DataMember]
        public ConfParameter Paramater { get; set; }
    }
}
