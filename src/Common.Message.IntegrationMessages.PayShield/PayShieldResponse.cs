/*
 * Models a PayShield reply. Every response has a Success flag, an Error object and an
 * UnAuthorizedRequest flag. The concrete response adds a Result whose Valid flag answers the
 * check, and a TargetUrl. When the reply holds no result or error, those objects stay null, so
 * read Success before Result.Valid or Error.Code.
 */
namespace Common.Message.IntegrationMessages.PayShield
{
    public class PayShieldResponse : PayShieldResponseBase
    {

        public PayShieldResult Result { get; set; }
        public string TargetUrl { get; set; }
    }
    public class PayShieldResult
    {
        public bool Valid { get; set; }
    }
    /// <summary>
    /// Error details: an int Code, a message and details, with validation errors given as one
    /// string and not as a list.
    /// </summary>
    public class PayShieldError
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public string Details { get; set; }
        public string ValidationErrors { get; set; }
    }
    public class PayShieldResponseBase
    {
        public bool Success { get; set; }
        public PayShieldError Error { get; set; }
        public bool UnAuthorizedRequest { get; set; }
    }
}
