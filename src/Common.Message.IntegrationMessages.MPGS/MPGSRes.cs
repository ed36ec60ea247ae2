/*
 * Receives an MPGS answer: the result, gateway and acquirer codes, authorization, transaction and
 * order details, 3-D Secure data, source of funds, an error part and the session. With
 * Newtonsoft's default settings, a nested part stays null when the answer leaves it out.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>An MPGS REST answer</summary>
    public class MPGSRes : ExternalResponseBase
    {
        public string result { get; set; }
        public ResponseMagneticRes response { get; set; }
        public AuthorizationResponseMagneticRes authorizationResponse { get; set; }
        public TransactionMagneticRes transaction { get; set; }
        [JsonProperty("3DSecure")]
        public MPGS3DSecureRes _3DSecure { get; set; }
        [JsonProperty("3DSecureId")]
        public string _3DSecureId { get; set; }
        public OrderMagneticRes order { get; set; }
        public string OrderId { get; set; }
        public string TransactionId { get; set; }
        public SourceOfFundsMagneticRes sourceOfFunds { get; set; }
        public MPGSError error { get; set; }
        public PaySession session { get; set; }

        /// <summary>
        /// Returns the object as JSON with nested parts included, using Newtonsoft defaults, so
        /// parts that are not set print as null.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
