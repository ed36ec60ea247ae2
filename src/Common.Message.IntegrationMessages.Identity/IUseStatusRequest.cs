/*
 * Identity message carrying a user name and a country code string.
 */
namespace Common.Message.IntegrationMessages.Identity
{
    public class UseStatusRequest:IdentityIntegrationRequestBase
    {
        public string Username { get; set; }
        public string CountryCode { get; set; }
    }
}
