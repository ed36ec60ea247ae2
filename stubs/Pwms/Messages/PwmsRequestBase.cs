// Stands in for the PWMS wallet host: the fields every request carries (the program's PWMSIntegrationRequestBase).
namespace Stubs.Pwms.Messages
{
    public class PwmsRequestBase
    {
        public string SecureHash { get; set; }
        public int ChannelId { get; set; }
    }
}
