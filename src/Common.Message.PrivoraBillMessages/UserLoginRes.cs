/*
 * Login reply: the user profile plus the verification-code expiry (a string), the verification
 * method and a HaveOTP flag, which ValidateOtpReq also carries.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class UserLoginRes : PrivoraBillResponseBase
    {
        [DataMember]
        public UserProfile Profile { get; set; }
        [DataMember]
        public string VerificationCodeExpiryTime { get; set; }
        [DataMember]
        public string VerificationMethod { get; set; }
        [DataMember]
        public bool HaveOTP { get; set; }
    }
}
