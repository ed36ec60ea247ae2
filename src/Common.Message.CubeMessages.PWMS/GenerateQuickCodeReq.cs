/*
 * A quick-code request for one merchant and terminal, with no contract attributes. A null
 * AmountValue leaves the amount unset.
 */
using Common.Message.IntegrationMessages.PWMS;
using Framework.Definitions.Cube;

namespace Common.Message.CubeMessages.PWMS
{
    public class GenerateQuickCodeRequest : PWMSIntegrationRequestBase
    { 
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
        public decimal? AmountValue { get; set; }
        public string AmountCurrency { get; set; }
    }
}
