/*
 * Replies to a forgot-password request with a success flag, the verification method, whether an
 * OTP applies, and the code's expiry time given as text.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    public class ForgotPasswordTrialsRes : TransformResponseBase
    {
        [DataMember]
        public bool OprationSuccess { get; set; }

        [DataMember]
        public string VerificationMethod { get; set; }

        [DataMember]
        public bool HaveOTP { get; set; }

        [DataMember]
        public string VerificationCodeExpiryTime { get; set; }
    }
}
