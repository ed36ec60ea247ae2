// Stands in for the PWMS wallet host: the DepositEx request, as the program's DepositExReq sends it.
namespace Stubs.Pwms.Messages
{
    public class DepositExReq : PwmsRequestBase
    {
        public string From { get; set; }
        public string To { get; set; }
        public decimal Amount { get; set; }
    }
}
