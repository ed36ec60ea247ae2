/*
 * Reply to mobile removal, with only the shared result fields.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class UnRegisterMobileRes : PWMSIntegrationResponseBase
    {
    }
}
