// Stands in for the PWMS wallet host: a payment from a mobile wallet to a merchant, started and waiting for the code
// sent to the payer.
namespace Stubs.Pwms
{
    public class PendingTransfer
    {
        public int TxnId { get; set; }
        public string From { get; set; }
        public string Mid { get; set; }
        public decimal Amount { get; set; }
        public decimal Fees { get; set; }
        public string VerificationCode { get; set; }
        public bool Confirmed { get; set; }
    }
}
