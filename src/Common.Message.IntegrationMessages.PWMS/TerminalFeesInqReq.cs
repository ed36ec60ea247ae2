/*
 * Asks PWMS for the fees on a terminal transaction of a given int type and amount; TID is a
 * decimal here.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class TerminalFeesInqReq : PWMSIntegrationRequestBase
    {
        public int TxnType { get; set; }
        public decimal Amount { get; set; }
        public string MobileNumber { get; set; }
        public string PIN { get; set; }
        public string MID { get; set; }
        public decimal TID { get; set; }
    }
}
