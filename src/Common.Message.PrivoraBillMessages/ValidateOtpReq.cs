/*
 * Checks a verification code, sending it with the user name and password again and a HaveOTP flag
 * that shares its name with the one in UserLoginRes.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class ValidateOtpReq : PrivoraBillRequestBase
    {
        /// <summary>
        /// sp parameter
        /// </summary>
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
