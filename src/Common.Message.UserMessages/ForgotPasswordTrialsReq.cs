/*
 * Carries a forgot-password attempt by user name and mobile number; the creation time is a string,
 * not a DateTime.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class ForgotPasswordTrialsReq : TransformRequestBase
    {
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string UserMobileNumber { get; set; }

        [DataMember]
        public string DateTimeCreated { get; set; }
    }
}
