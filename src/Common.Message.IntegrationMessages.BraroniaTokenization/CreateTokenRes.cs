/*
 * Reply to tokenization: the token, plus a flag and URL for when a challenge step must follow.
 */
namespace Common.Message.IntegrationMessages.BraroniaTokenization
{
    public class CreateTokenRes : BraroniaTokenizationIntegrationResponseBase
    {
        public string Token { get; set; }
        public bool ChallengeRequired { get; set; }
        public string ThreeDSUrl { get; set; }
    }
}
