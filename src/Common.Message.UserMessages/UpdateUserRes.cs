/*
 * Returns the updated user's 32-bit id as a data member.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class UpdateUserRes : TransformResponseBase
    {
        [DataMember]
        public int UserId { get; set; }
    }
}
