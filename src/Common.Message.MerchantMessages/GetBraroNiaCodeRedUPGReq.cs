/*
 * Request that identifies one merchant by its integer MerchantRefId for the GetBraroNiaCodeRedUPG
 * call.
 */
using System.Runtime.Serialization;

using Framework.Definitions.Transform;



namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class GetBraroNiaCodeRedUPGReq : TransformRequestBase
    {
        [DataMember]
        public int MerchantRefId { get; set; }

    }
}
