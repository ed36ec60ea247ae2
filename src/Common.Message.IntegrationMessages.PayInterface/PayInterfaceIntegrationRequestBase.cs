/*
 * Fields every PayInterface request carries: an hmac, a transaction date and time kept as a
 * string, and a ClientId.
 */
namespace Common.Message.IntegrationMessages.PayInterface
{
    public class PayInterfaceIntegrationRequestBase
    {
        public string hmac { get; set; }
        public string TxnDateTime { get; set; }
        public string ClientId { get; set; }
    }
}
