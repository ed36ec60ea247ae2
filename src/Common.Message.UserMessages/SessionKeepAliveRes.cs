/*
 * Reply to a session keep-alive request that adds no members.
 */
using Framework.Definitions.Transform;

namespace Common.Message.UserMessages
{
    public class SessionKeepAliveRes : TransformResponseBase
    {
    }
}
