/*
 * Records one text message sent to a mobile number, with its send time, status text, the API used
 * and an optional bank id.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class SmsLog
    {
        public virtual long Id { get; set; }
        public virtual string ToMobileNumber { get; set; }
        public virtual string  SMS { get; set; }
        public virtual DateTime DateTime { get; set; }
        public virtual string Status { get; set; }
        public virtual string API { get; set; }
        public virtual long? BankId { get; set; }
    }
}
