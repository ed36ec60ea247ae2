/*
 * Reply to merchant creation, holding the new numeric Id and the OperatorId, SecretKey and ApiKey
 * issued for it.
 */
namespace Common.Message.IntegrationMessages.BraroniaTokenization
{
    public class CreateMerchantRes : BraroniaTokenizationIntegrationResponseBase
    {
        public long Id { get; set; }
        public string OperatorId { get; set; }
        public string SecretKey { get; set; }
        public string ApiKey { get; set; }
    }
}
