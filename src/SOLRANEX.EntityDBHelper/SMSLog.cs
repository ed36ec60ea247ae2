/*
 * One logged SMS send with the target number, message text, time, status text and API name,
 * optionally tied to a bank through BankId and the Bank navigation property.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class SMSLog
    {
        public long Id { get; set; }
        public string ToMobileNumber { get; set; }
        public string SMS { get; set; }
        public System.DateTime DateTime { get; set; }
        public string Status { get; set; }
        public string API { get; set; }
        public Nullable<long> BankId { get; set; }
    
        public virtual Bank Bank { get; set; }
    }
}
