/*
 * Carries an apiOperation and, under the JSON key "3DSecure", a _3DSecureACS that holds one paRes
 * string.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>An MPGS REST request body</summary>
    public class MPGS3DSProcessACSReq : ExternalRequestBase
    {
        public string apiOperation { get; set; }
        [JsonProperty("3DSecure")]
        public _3DSecureACS _3DSecure { get; set; }
    }
}
