/*
 * Identity login message with credentials, merchant and terminal identifiers and a country code,
 * all typed as strings.
 */
namespace Common.Message.IntegrationMessages.Identity
{
    public class UserLoginRequest:IdentityIntegrationRequestBase
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
        public string CountryCode { get; set; }
    }
}
