// Stands in for the PWMS wallet host: the CashOutFees request, as the program's TerminalFeesInqReq sends it.
namespace Stubs.Pwms.Messages
{
    public class CashOutFeesReq : PwmsRequestBase
    {
        public int TxnType { get; set; }
        public decimal Amount { get; set; }
        public string MobileNumber { get; set; }
        public string PIN { get; set; }
        public string MID { get; set; }
        public decimal TID { get; set; }
    }
}
