/*
 * Submits a user name with the OTP code for the forgot-password check.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class CheckForgotPasswordOtpReq : TransformRequestBase
    {
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Held as a long, so any leading zeros in the entered code are lost.
        /// </summary>
        [DataMember]
        public long OtpCode { get; set; }
    }
}
