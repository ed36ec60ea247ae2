/*
 * Logon request and reply that carry only what their transform bases define.
 */
using Framework.Definitions.Transform;

namespace Common.Message.mVisaMessages
{
    public class mVisaLogonReq
    : TransformRequestBase
    {
    }
    public class mVisaLogonRes
        : TransformResponseBase
    {
    }
}
