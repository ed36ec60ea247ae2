using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MOMOPay
{
    /// <summary>The MoMo Pay answer to an API key request</summary>
    public class GenerateAPIKeyRes
    {
        /// <summary>
        /// Newtonsoft reads keys ignoring case, so APIKey also matches a key spelled apiKey.
        /// </summary>
        public string APIKey { get; set; }
    }
}
