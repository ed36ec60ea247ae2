/*
 * Shared reply fields for every Braronia tokenization response: a success flag, a message, and an
 * error description and detail.
 */
namespace Common.Message.IntegrationMessages.BraroniaTokenization
{
    public class BraroniaTokenizationIntegrationResponseBase
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string ErrorDescription { get; set; }
        public string ErrorDetail { get; set; }
    }
}
