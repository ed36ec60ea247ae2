/*
 * Empty data-contract request type deriving from RequestBase, adding no members.
 */
using System.Runtime.Serialization;

namespace Framework.Definitions.BrainTree
{
    [DataContract]
    public class BrainTreeRequestBase: RequestBase
    {

    }
}
