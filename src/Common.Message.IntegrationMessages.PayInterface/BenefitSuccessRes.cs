/*
 * Reply to the Benefit result, with only the shared fields.
 */
namespace Common.Message.IntegrationMessages.PayInterface
{
    public class BenefitSuccessRes : PayInterfaceIntegrationResponseBase
    {
      
    }
}
