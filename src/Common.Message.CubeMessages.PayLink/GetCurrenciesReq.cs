/*
 * Request with no members of its own; it carries only what CubeRequestBase defines, and its
 * constructor does nothing.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
#pragma warning disable 
    public class GetCurrenciesReq : CubeRequestBase
    {
        public GetCurrenciesReq()
        {

        }
    }
}
