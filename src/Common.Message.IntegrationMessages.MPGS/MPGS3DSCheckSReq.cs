/*
 * Builds a 3-D Secure check body: apiOperation, a DSorder amount and currency, sourceOfFunds, a
 * DSSession id and the redirect part.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>An MPGS REST request body</summary>
    public class MPGS3DSCheckSReq : ExternalRequestBase
    {
        public string apiOperation { get; set; }
        /// <summary>
        /// The attribute is needed because a C# name cannot begin with a digit.
        /// </summary>
        [JsonProperty("3DSecure")]
        public ThreeDSecure ThreeDSecure { get; set; }
        public DSorder order { get; set; }
        public sourceOfFunds sourceOfFunds { get; set; }
        public DSSession session { get; set; }
    }
}
