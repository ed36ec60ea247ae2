using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>An MPGS REST answer</summary>
    public class MPGSRes : ExternalResponseBase
    {
        public string result { get; set; }
        public string response { get; set; }
        public string authorizationResponse { get; set; }
        public string transaction { get; set; }
        [JsonProperty("3DSecure")]
        public string _3DSecure { get; set; }
        [JsonProperty("3DSecureId")]
        public string _3DSecureId { get; set; }
        public string order { get; set; }
        public string OrderId { get; set; }
        public string TransactionId { get; set; }
        public string sourceOfFunds { get; set; }
        public string error { get; set; }
        public PaySession session { get; set; }
    }
}
