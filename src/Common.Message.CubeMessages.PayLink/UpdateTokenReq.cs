/*
 * Request that adds only an FBToken string to the PayLinkRequestBase members.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    public class UpdateTokenReq:PayLinkRequestBase
    {
        [DataMember]
        public string FBToken { get; set; }
    }
}
