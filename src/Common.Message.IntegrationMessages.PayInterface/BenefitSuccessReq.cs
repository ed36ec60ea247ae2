/*
 * Reports a Benefit payment result, carrying the amount, currency, merchant and terminal ids,
 * order and payment ids, response code and notification flags. AmountTrxn is a long and so holds
 * whole numbers only, unlike the decimal amounts in the other requests.
 */
namespace Common.Message.IntegrationMessages.PayInterface
{
    public class BenefitSuccessReq : PayInterfaceIntegrationRequestBase
    {
        public long AmountTrxn { get; set; }
        public bool IsWebRequest { get; set; }
        public string CurrencyCodeTrxn { get; set; }
        public string MerchantReference { get; set; }
        public string TerminalId { get; set; }
        public string MerchantId { get; set; }
        public string OrderId { get; set; }
        public bool NotifyOrderPayment { get; set; }
        public bool IsNotify { get; set; }
        public string EComIp { get; set; }
        public int BenefitHostId { get; set; }
        public string ExtraInfo { get; set; }
        public string PaymentID { get; set; }
        public string ResponseCode { get; set; }
    }
}
