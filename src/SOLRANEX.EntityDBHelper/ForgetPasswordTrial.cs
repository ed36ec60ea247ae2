/*
 * Entity recording a password-reset attempt: user name, mobile number, the numeric OTP code and
 * the creation time.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class ForgetPasswordTrial
    {
        public long Id { get; set; }
        public string UserName { get; set; }
        public System.DateTime DateTimeCreated { get; set; }
        public string UserMobileNumber { get; set; }
        public int OtpCode { get; set; }
    }
}
