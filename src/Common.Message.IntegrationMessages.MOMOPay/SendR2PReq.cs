/*
 * Builds a request-to-pay body on SharedReq: amount and currency as strings, an externalId, a
 * payeeNote and a payerMessage, and a nested Payer from this namespace.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MOMOPay
{
    /// <summary>A MoMo Pay request to pay</summary>
    public class SendR2PReq : SharedReq
    {
        public string amount { get; set; }
        public string currency { get; set; }
        public string externalId { get; set; }
        public string payeeNote { get; set; }
        public Payer payer { get; set; }
        public string payerMessage { get; set; }
    }
}
