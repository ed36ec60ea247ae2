/*
 * Identity message pairing a user name with a password, both strings.
 */
namespace Common.Message.IntegrationMessages.Identity
{
    public class ResetPasswordRequest : IdentityIntegrationRequestBase
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
