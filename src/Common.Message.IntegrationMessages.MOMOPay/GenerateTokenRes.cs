using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MOMOPay
{
    /// <summary>The MoMo Pay answer to a token request</summary>
    public class GenerateTokenRes
    {
        /// <summary>
        /// The underscore is needed for the key to match; the letter case is not.
        /// </summary>
        public string access_token { get; set; }
    }
}
