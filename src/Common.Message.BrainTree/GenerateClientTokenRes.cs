/*
 * Returns the Braintree client token string; a null token is left out on write even though the
 * member is marked required.
 */
using Framework.Definitions.BrainTree;
using System.Runtime.Serialization;

namespace Common.Message.BrainTree
{
    [DataContract]
    public class GenerateClientTokenRes : BrainTreeResponseBase
    {
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string ClientToken { get; set; }
    }
}
