/*
 * Nests MPGS3DSecure and MPGS3DSecure1 under the JSON keys "3ds" and "3ds1", which cannot be
 * written as C# names.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class MPGSAuthentication
    {
        [JsonProperty("3ds")]
        public MPGS3DSecure _3ds { get; set; }
        [JsonProperty("3ds1")]
        public MPGS3DSecure1 _3ds1 { get; set; }
    }
}
