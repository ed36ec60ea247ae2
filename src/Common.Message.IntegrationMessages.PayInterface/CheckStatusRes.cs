/*
 * Status reply with only the shared result fields.
 */
namespace Common.Message.IntegrationMessages.PayInterface
{
    public  class CheckStatusRes : PayInterfaceIntegrationResponseBase
    {
        
    }
}
