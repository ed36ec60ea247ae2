/*
 * Plain request with account id, password, secure hash, sender name, receiver MSISDN and SMS text,
 * all strings.
 */
using System;

namespace Framework.Definitions.SMS
{
    public class VodafoneSmsReq
    {
        public String AccountId { get; set; }
        public String Password { get; set; }
        public String SecureHash { get; set; }
        public String SenderName { get; set; }
        public String ReceiverMSISDN { get; set; }
        public String SMSText { get; set; }
    }
}
