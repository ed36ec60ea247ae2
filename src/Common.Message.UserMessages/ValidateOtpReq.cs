/*
 * Submits the user name, password and verification code together, plus the HaveOTP flag that also
 * appears on the login replies.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class ValidateOtpReq : TransformRequestBase
    {
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string VerificationCode { get; set; }

        [DataMember]
        public bool HaveOTP { get; set; }
    }
}
