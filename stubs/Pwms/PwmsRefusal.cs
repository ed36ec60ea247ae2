// Stands in for the PWMS wallet host: a request it refuses, with the HTTP status and the message (English and Arabic)
// it answers with.
using System;

namespace Stubs.Pwms
{
    public class PwmsRefusal : Exception
    {
        public PwmsRefusal(RefusalKind kind, int statusCode, string message, string arabicMessage)
            : base(message)
        {
            Kind = kind;
            StatusCode = statusCode;
            ArabicMessage = arabicMessage;
        }

        public RefusalKind Kind { get; }
        public int StatusCode { get; }
        public string ArabicMessage { get; }

        public static PwmsRefusal InvalidSecureHash()
        {
            return new PwmsRefusal(RefusalKind.InvalidSecureHash, 200,
                "Invalid secure hash.",
                "رمز التحقق الآمن غير صحيح.");
        }

        public static PwmsRefusal InvalidRequest(string detail)
        {
            return new PwmsRefusal(RefusalKind.InvalidRequest, 200,
                "The request is not valid: " + detail,
                "الطلب غير صالح: " + detail);
        }

        public static PwmsRefusal UnknownAction(string action)
        {
            return new PwmsRefusal(RefusalKind.UnknownAction, 404,
                "No service '" + action + "' here.",
                "لا توجد خدمة '" + action + "' هنا.");
        }

        public static PwmsRefusal MethodNotAllowed(string method)
        {
            return new PwmsRefusal(RefusalKind.MethodNotAllowed, 405,
                method + " is not allowed; the services take POST.",
                "الطريقة " + method + " غير مسموحة؛ الخدمات تقبل POST فقط.");
        }
    }
}
