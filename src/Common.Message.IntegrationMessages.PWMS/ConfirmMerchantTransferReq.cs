/*
 * Request that confirms a merchant transfer, named by the int TxnId that StartMerchantTransferRes
 * returns, along with the verification code, amount and fee figures. Here TID is a decimal, while
 * the start request holds it as a string.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class ConfirmMerchantTransferReq : PWMSIntegrationRequestBase
    {
        public string From { get; set; }
        public string MID { get; set; }
        public decimal TID { get; set; }
        public decimal Amount { get; set; }
        public string OrderId { get; set; }
        public int TxnId { get; set; }
        public bool IsQR { get; set; }
        public string VerificationCode { get; set; }
        public decimal FeesAmount { get; set; }
        public decimal ExchangeFeesAmount { get; set; }
        public decimal ConvertedAmount { get; set; }
    }
}
