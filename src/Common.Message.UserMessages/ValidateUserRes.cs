/*
 * Returns a single IsValid flag for the credential check.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class ValidateUserRes : TransformResponseBase
    {
        [DataMember]
        public bool IsValid { get; set; }
    }
}
