/*
 * Removes a merchant, named by MID and a long TID, with a reason.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class UnRegisterMerchantReq : PWMSIntegrationRequestBase
    {
        public string MID { get; set; }
        public long TID { get; set; }
        public string Reason { get; set; }
    }
}
