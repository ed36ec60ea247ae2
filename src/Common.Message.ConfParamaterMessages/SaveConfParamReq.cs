/*
 * Saves one ConfParameter along with an IsFromTemplate flag; SaveConfParamaterReq also carries a
 * ConfParameter but has no such flag.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ConfParamaterMessages
{
    [DataContract]
    public class SaveConfParamReq : TransformRequestBase
    {
        [DataMember]
        public ConfParameter ConfParameter { get; set; }
        [DataMember]
        public bool IsFromTemplate { get; set; }
    }
}
