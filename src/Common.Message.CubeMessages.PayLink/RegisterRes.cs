/*
 * Registration response built on IdentityResponseBase rather than the PayLink base. It returns a
 * message, a success flag, an auth token, a role and a name.
 */
using Common.Message;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class RegisterRes : IdentityResponseBase
    {
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public string AuthToken { get; set; }
        [DataMember]
        public string Role { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
