/*
 * Returns the logged-in profile with OTP details: whether an OTP applies, the verification method,
 * and the code's expiry time as text.
 */
using System.Runtime.Serialization;
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class UserLoginRes : TransformResponseBase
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
