namespace Common.Message.IntegrationMessages.CyberSource
{
    /// <summary>One application of a CyberSource transaction and the reason code it gave.</summary>
    public class ApplicationSummary
    {
        public string name { get; set; }
        /// <summary>
        /// The codes are kept as strings, so leading zeros survive and nothing is parsed here.
        /// </summary>
        public string reasonCode { get; set; }
        public string rCode { get; set; }
        public string rMessage { get; set; }
    }
}
