// Stands in for the PWMS wallet host: the DepositEx answer, as the program's DepositExRes reads it.
namespace Stubs.Pwms.Messages
{
    public class DepositExRes : PwmsResponseBase
    {
        public int TxnId { get; set; }
    }
}
