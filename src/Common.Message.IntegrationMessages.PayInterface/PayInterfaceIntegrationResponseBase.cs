/*
 * Fields every PayInterface response carries: a success flag, a message and a numeric ErrorTicket.
 */
namespace Common.Message.IntegrationMessages.PayInterface
{
    public class PayInterfaceIntegrationResponseBase
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public long ErrorTicket { get; set; }
    }
}
