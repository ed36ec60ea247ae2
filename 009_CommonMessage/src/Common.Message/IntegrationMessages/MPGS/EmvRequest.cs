using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>EMV data of an MPGS card-present request, by tag</summary>
    public class EmvRequest
    {
        [JsonProperty("82")]
        public string Emv82 { get; set; }
        [JsonProperty("84")]
        public string EMV84 { get; set; }
        [JsonProperty("5F34")]
        public string Emv5F34 { get; set; }
        [JsonProperty("95")]
        public string Emv95 { get; set; }
        [JsonProperty("9A")]
        public string Emv9A { get; set; }
        [JsonProperty("9C")]
        public string Emv9C { get; set; }
        [JsonProperty("5F2A")]
        public string Emv5F2A { get; set; }
        [JsonProperty("9F02")]
        public string Emv9F02 { get; set; }
        [JsonProperty("9F10")]
        public string Emv9F10 { get; set; }
        [JsonProperty("9F1A")]
        public string Emv9F1A { get; set; }
        [JsonProperty("9F26")]
        public string Emv9F26 { get; set; }
        [JsonProperty("9F27")]
        public string Emv9F27 { get; set; }
        [JsonProperty("9F33")]
        public string Emv9F33 { get; set; }
        [JsonProperty("9F34")]
        public string Emv9F34 { get; set; }
        [JsonProperty("9F36")]
        public string Emv9F36 { get; set; }
        [JsonProperty("9F37")]
        public string Emv9F37 { get; set; }
    }
}
