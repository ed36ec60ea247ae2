/*
 * Identity request and reply shapes: a user name goes in, and the reply returns Success and
 * IsRegister flags.
 */
namespace Common.Message.IntegrationMessages.Identity
{
    public class CheckMerchantIsRegisterRequest : IdentityIntegrationRequestBase
    {
        public string UserName { get; set; }
    }
    public class CheckMerchantIsRegisterResponse : IdentityIntegrationRequestBase
    {
        public bool Success { get; set; }
        public bool IsRegister { get; set; }
    }
}
