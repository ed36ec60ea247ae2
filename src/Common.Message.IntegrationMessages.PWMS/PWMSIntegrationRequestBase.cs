/*
 * Fields every PWMS request carries: a SecureHash and an int ChannelId.
 */
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.PWMS
{
    public class PWMSIntegrationRequestBase
    {
        public string SecureHash { get; set; }
        public int    ChannelId  { get; set; }
    }
}
