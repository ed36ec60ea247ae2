/*
 * Data contract with no members of its own, returned after a sign-out.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class SignOutRes : TransformResponseBase
    {
    }
}
