using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>EMV data of an MPGS card-present request, by tag: those of a capture and two more.</summary>
    public class EmvRequest : EmvRequestEmvCaptureReq
    {
        /// <summary>
        /// JsonProperty supplies the tag as the key, because a C# name cannot start with a digit.
        /// </summary>
        [JsonProperty("84")]
        public string EMV84 { get; set; }
        [JsonProperty("5F34")]
        public string Emv5F34 { get; set; }
    }
}
