/*
 * Removes a mobile number from a Tahweel scheme and bank, and a Cube bank given by its long id.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class UnRegisterMobileReq : PWMSIntegrationRequestBase
    {
        public int TahweelSchemeID { get; set; }
        public string TahweelBankId { get; set; }
        public string MobileNumber { get; set; }
        public long CubeBankId { get; set; }
    }
}
