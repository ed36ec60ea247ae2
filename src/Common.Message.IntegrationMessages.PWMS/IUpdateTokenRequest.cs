/*
 * Request pairing an FBToken string with merchant and terminal ids; the reply adds no members.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class UpdateTokenRequestReq : PWMSIntegrationRequestBase
    {
         public string FBToken { get; set; }
         public string MerchantId { get; set; }
         public string TerminalId { get; set; }
    }
    public class UpdateTokenRequestRes : PWMSIntegrationResponseBase
    {

    }
}
