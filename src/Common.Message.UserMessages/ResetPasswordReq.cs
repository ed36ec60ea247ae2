/*
 * Carries a password reset for one user as old, new and confirmation strings; NotificationMethod
 * is nullable and can be left unset.
 */
using Framework.Definitions.Transform;

namespace Common.Message.UserMessages
{
    public class ResetPasswordReq : TransformRequestBase
    {
        public int UserId { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }
        public int? NotificationMethod { get; set; }
    }
}
