/*
 * Stores a verification code and message for a user, with a Date plus separate Time and ExpiryTime
 * values held as TimeSpans rather than full DateTimes.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class LoginVerification
    {
        public virtual long Id { get; set; }
        public virtual int UserId { get; set; }
        public virtual string Message { get; set; }
        public virtual string VerifactionCode { get; set; }
        public virtual DateTime Date { get; set; }
        public virtual TimeSpan Time { get; set; }
        public virtual TimeSpan ExpiryTime { get; set; }
    }
}
