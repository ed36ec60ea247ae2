/*
 * Reports whether the forgot-password OTP check passed, in OpertionSuccess, along with a text
 * message.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class CheckForgotPasswordOtpRes : TransformResponseBase
    {
        [DataMember]
        public bool OpertionSuccess { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
