/*
 * Password reset request keyed by user name, carrying a Password and a ReferenceNumber. Unlike the
 * login and register requests, it has no ClearPassword.
 */
#region Dependencies
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class ResetPasswordReq : CubeRequestBase
    {
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }
    }
}
