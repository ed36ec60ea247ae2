/*
 * A Benefit payment request: amount, action, currency code, track id, user-defined fields, and the
 * response and error URLs, all as strings. Under Json.NET default naming, the lowercase names
 * serve as the keys exactly as written.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.Benefit
{
    /// <summary>A Benefit payment request</summary>
    public class BenefitPayReq : ExternalRequestBase
    {
        public string amt { get; set; }
        public string action { get; set; }
        public string currencycode { get; set; }
        public string trackId { get; set; }
        public string udf1 { get; set; }
        public string udf2 { get; set; }
        public string udf3 { get; set; }
        public string udf5 { get; set; }
        public string responseURL { get; set; }
        public string errorURL { get; set; }
    }
}
