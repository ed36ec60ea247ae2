/*
 * Reply to a merchant update, with only the shared result fields.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class UpdateMerchantRes : PWMSIntegrationResponseBase
    {
    }
}
