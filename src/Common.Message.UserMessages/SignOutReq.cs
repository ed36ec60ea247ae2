/*
 * Signs out one user named by both UserId and UserName; nothing here checks that the two agree.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class SignOutReq : TransformRequestBase
    {
        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public string UserName { get; set; }
    }
}
