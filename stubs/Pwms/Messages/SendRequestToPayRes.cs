// Stands in for the PWMS wallet host: the answer to SendRequestToPay (the program's SendRequestToPayRes).
namespace Stubs.Pwms.Messages
{
    public class SendRequestToPayRes : PwmsResponseBase
    {
        public int TxnId { get; set; }
        public string ReceiverAccountNumber { get; set; }
        public string ReceiverName { get; set; }
        public string ReceiverScheme { get; set; }
    }
}
