/*
 * Returns the saved user's 32-bit id.
 */
using Framework.Definitions.Transform;

namespace Common.Message.UserMessages
{
    public class SaveUserRes : TransformResponseBase
    {
        public int UserId { get; set; }
    }
}
