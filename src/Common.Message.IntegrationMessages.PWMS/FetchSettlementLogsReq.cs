/*
 * Request for settlement logs between two dates for a scheme; the dates are strings, so their
 * format is up to the caller.
 */
using Common.Constants;

namespace Common.Message.IntegrationMessages.PWMS
{
   public class FetchSettlementLogsReq : PWMSIntegrationRequestBase
    {
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        public string Scheme { get; set; }
        public FetchSettlementFileType FileType { get; set; }
    }
}
