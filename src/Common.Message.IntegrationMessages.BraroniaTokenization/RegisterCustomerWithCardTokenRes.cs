/*
 * Reply to register-and-tokenize: it adds the new CustomerId to the token, challenge flag and URL
 * that CreateTokenRes also returns.
 */
namespace Common.Message.IntegrationMessages.BraroniaTokenization
{
    public class RegisterCustomerWithCardTokenRes : BraroniaTokenizationIntegrationResponseBase
    {
        public string CustomerId { get; set; }
        public string Token { get; set; }
        public bool ChallengeRequired { get; set; }
        public string ThreeDSUrl { get; set; }
    }
}
