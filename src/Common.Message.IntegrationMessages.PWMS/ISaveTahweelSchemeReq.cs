/*
 * Request carrying bank ids, a numeric and named scheme identity, a client id and a ZMKKey string;
 * CubeBankId is a long, as in DeleteTahweelSchemeReq.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class SaveTahweelSchemeReq : PWMSIntegrationRequestBase
    {
        public long CubeBankId { get; set; }
        public string TahweelBankId { get; set; }
        public int TahweelSchemeId { get; set; }
        public string TahweelSchemeName { get; set; }
        public string SchemeClientId { get; set; }
        public string ZMKKey { get; set; }
    }
    public class SaveTahweelSchemeRes : PWMSIntegrationResponseBase
    {
    }
}
