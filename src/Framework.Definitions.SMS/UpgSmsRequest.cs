/*
 * Plain request with a language, a flag that says whether the language is specified, a subject, a
 * message text and a mobile number.
 */
using System;

namespace Framework.Definitions.SMS
{
    public class UpgSmsRequest
    {
        public String Language { get; set; }
        public Boolean IsLanguageSpecified { get; set; }
        public String Subject { get; set; }
        public String Messsage { get; set; }
        public String MobileNumber { get; set; }

    }
}
