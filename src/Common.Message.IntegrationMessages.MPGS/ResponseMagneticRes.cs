/*
 * Holds the gateway code and recommendation plus the acquirer's code and message from an MPGS
 * answer.
 */
namespace Common.Message.IntegrationMessages.MPGS
{
    public class ResponseMagneticRes
    {
        public string gatewayCode { get; set; }
        public string gatewayRecommendation { get; set; }
        public string acquirerCode { get; set; }
        public string acquirerMessage { get; set; }
    }
}
