/*
 * Reply to registration, with the MerchantIdTahweel assigned to the new merchant.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class RegisterMerchantRes: PWMSIntegrationResponseBase
    {
        public string MerchantIdTahweel { get; set; }
    }
}
