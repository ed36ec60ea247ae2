using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>EMV data of an MPGS answer, each property named by its tag</summary>
    public class EmvResponse
    {
        /// <summary>
        /// Newtonsoft maps each tag key back to its property through the JsonProperty name, so
        /// these names must stay exact.
        /// </summary>
        [JsonProperty("71")]
        public string Emv71 { get; set; }
        [JsonProperty("72")]
        public string Emv72 { get; set; }
        [JsonProperty("8A")]
        public string Emv8A { get; set; }
        [JsonProperty("91")]
        public string Emv91 { get; set; }
    }
}
