/*
 * Request contract for checking an online PIN, sending a user name, a password and a version
 * number.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckOnlinePinReq : PayLinkRequestBase
    {

        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public int Version { get; set; }
    }
}
