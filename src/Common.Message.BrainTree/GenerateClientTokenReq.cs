/*
 * Empty request for a Braintree client token; it adds no members to BrainTreeRequestBase.
 */
using Framework.Definitions.BrainTree;
using System.Runtime.Serialization;

namespace Common.Message.BrainTree
{
    [DataContract]
    public class GenerateClientTokenReq : BrainTreeRequestBase
    {

    }
}
