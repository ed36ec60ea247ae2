// Stands in for the PWMS wallet host: the CashOutFees answer, as the program's TerminalFeesInqRes reads it.
namespace Stubs.Pwms.Messages
{
    public class CashOutFeesRes : PwmsResponseBase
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
