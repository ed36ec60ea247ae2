// Stands in for the PWMS wallet host: the fields every answer carries (the program's PWMSIntegrationResponseBase).
namespace Stubs.Pwms.Messages
{
    public class PwmsResponseBase
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public int ResCode { get; set; }
    }
}
