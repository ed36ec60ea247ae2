/*
 * Holds a verification code and message for a user. Date is a DateTime, but Time and ExpiryTime
 * are TimeSpan, so comparing them with the current moment needs a TimeSpan such as
 * DateTime.Now.TimeOfDay.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public partial class LoginVerification
    {
        public long Id { get; set; }
        public int UserId { get; set; }
        public string Message { get; set; }
        public string VerifactionCode { get; set; }
        public System.DateTime Date { get; set; }
        public System.TimeSpan Time { get; set; }
        public System.TimeSpan ExpiryTime { get; set; }
    
        public virtual UserProfile UserProfile { get; set; }
    }
}
