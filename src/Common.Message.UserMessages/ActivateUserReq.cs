/*
 * Requests a status change for one user; Status is a plain int whose values aren't defined here.
 */
using Framework.Definitions.Transform;

namespace Common.Message.UserMessages
{
    public class ActivateUserReq : TransformRequestBase
    {
        public int UserId { get; set; }
        public int Status { get; set; }
    }
}
