/*
 * Returns two flags, IsSendEmail and IsSendSMS, after a password reset.
 */
using Framework.Definitions.Transform;

namespace Common.Message.UserMessages
{
    public class ResetPasswordRes :TransformResponseBase
    {
        public bool IsSendEmail { get; set; }

        public bool IsSendSMS { get; set; }
    }
}
