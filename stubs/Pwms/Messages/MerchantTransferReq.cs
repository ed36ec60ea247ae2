// Stands in for the PWMS wallet host: the StartMerchantTransfer and ConfirmMerchantTransfer requests, as the program's
// StartMerchantTransferReq and ConfirmMerchantTransferReq send them (the fields the host reads).
namespace Stubs.Pwms.Messages
{
    public class MerchantTransferReq : PwmsRequestBase
    {
        public string From { get; set; }
        public string MID { get; set; }
        public string TID { get; set; }
        public string OrderId { get; set; }
        public decimal Amount { get; set; }
        public decimal FeesAmount { get; set; }
        public int TxnId { get; set; }
        public string VerificationCode { get; set; }
    }
}
