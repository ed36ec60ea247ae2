/*
 * Keep-alive request with no members beyond its base and an empty constructor.
 */
using Framework.Definitions.Transform;

namespace Common.Message.UserMessages
{
    public class SessionKeepAliveReq : TransformRequestBase
    {
        public SessionKeepAliveReq()
        {
        }
    }
}
