/*
 * Returns the registered user's id as a 32-bit integer.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class RegisterUserRes : TransformResponseBase
    {
        [DataMember]
        public int UserId { get; set; }
    }
}
