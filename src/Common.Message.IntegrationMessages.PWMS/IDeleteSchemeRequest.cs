/*
 * Request naming a scheme by its long CubeBankId; the reply adds no members.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class DeleteTahweelSchemeReq : PWMSIntegrationRequestBase
    {
        public long CubeBankId { get; set; }
    }
    public class DeleteTahweelSchemeRes : PWMSIntegrationResponseBase
    {
    }
}
