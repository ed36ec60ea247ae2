/*
 * Fields every PWMS response carries: a success flag, a message and an int result code.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class PWMSIntegrationResponseBase
    {
        public bool      Success      { get; set; }
        public string    Message      { get; set; }
        public int       ResCode      { get; set; }
    }
}
