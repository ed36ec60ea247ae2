/*
 * Fee inquiry reply, giving each figure both as a decimal and as a preformatted string. The
 * decimals FeesAmount, ExchangeFeesAmount and ConvertedAmount are the ones sent back in the start
 * and confirm requests. The string fields, and ExRateEquation when HasExchangeRate is set, are the
 * ready-made display text.
 */
namespace Common.Message.IntegrationMessages.PWMS
{
    public class TerminalFeesInqRes : PWMSIntegrationResponseBase
    {
        public bool HasExchangeRate { get; set; }
        public decimal FeesAmount { get; set; }
        public decimal ExchangeFeesAmount { get; set; }
        public decimal ConvertedAmount { get; set; }
        public decimal Amount { get; set; }
        public string FormatedConvertedAmount { get; set; }
        public string FormatedAmount { get; set; }
        public string TotalFeesAmount { get; set; }
        public string TotalAmount { get; set; }
        public string ExRateEquation { get; set; }
    }
}
