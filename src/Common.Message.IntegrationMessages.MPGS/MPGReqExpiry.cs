/*
 * Has the same shape as Expiry, month and year strings; Card uses this one.
 */
namespace Common.Message.IntegrationMessages.MPGS
{
    public class MPGReqExpiry
    {
        public string month { get; set; }
        public string year { get; set; }
    }
}
