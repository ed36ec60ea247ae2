/*
 * Changes one user's password from OldPassword to NewPassword, with a CubeLang value of type
 * CUBELang.
 */
using Common.Constants;
using Framework.Definitions.Transform;
using System;

namespace Common.Message.UserMessages
{
    public class UpdatePasswordReq : TransformRequestBase
    {
        public Int32 UserId { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public CUBELang CubeLang { get; set; }
    }
}
