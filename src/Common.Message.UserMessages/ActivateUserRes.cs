/*
 * Returns a UserId after an activation request.
 */
using Framework.Definitions.Transform;

namespace Common.Message.UserMessages
{
    public class ActivateUserRes : TransformResponseBase
    {
        public int UserId { get; set; }
    }
}
