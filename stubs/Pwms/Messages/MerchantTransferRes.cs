// Stands in for the PWMS wallet host: the answer to a merchant transfer's start and confirmation.
namespace Stubs.Pwms.Messages
{
    public class MerchantTransferRes : PwmsResponseBase
    {
        public int TxnId { get; set; }
        public string TxnDate { get; set; }
        public string MName { get; set; }
    }
}
