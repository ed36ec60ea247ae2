/*
 * Reply to merchant removal, with only the shared result fields.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class UnRegisterMerchantRes : PWMSIntegrationResponseBase
    {
    }
}
