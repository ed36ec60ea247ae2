/*
 * Identity message whose only own member is an authentication token string.
 */
namespace Common.Message.IntegrationMessages.Identity
{
    public class CheckTokenRequest : IdentityIntegrationRequestBase
    {
        public string AuthToken { get; set; }
    }
}
