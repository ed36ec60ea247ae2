/*
 * Empty base type from which every identity message class here derives.
 */
namespace Common.Message.IntegrationMessages.Identity
{
    public class IdentityIntegrationRequestBase
    {
    }
}
