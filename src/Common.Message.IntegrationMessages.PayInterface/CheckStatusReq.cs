/*
 * Asks for the status of an order by its OrderKey.
 */
namespace Common.Message.IntegrationMessages.PayInterface
{
    public class CheckStatusReq : PayInterfaceIntegrationRequestBase
    {
        public string OrderKey { get; set; }

    }
}
