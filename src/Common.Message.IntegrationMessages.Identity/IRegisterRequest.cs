/*
 * Identity message carrying a user name, a password and a RolesEnum role value.
 */
using Common.Constants;

namespace Common.Message.IntegrationMessages.Identity
{
    public class RegisterRequest: IdentityIntegrationRequestBase
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public RolesEnum RoleType { get; set; }
    }
}
