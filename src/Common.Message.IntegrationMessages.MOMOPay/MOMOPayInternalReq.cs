using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MOMOPay
{
    /// <summary>What a MoMo Pay request to pay or transfer is made with</summary>
    public class MOMOPayInternalReq
    {
        public string ExternalId { get; set; }
        public string payeeNote { get; set; }
        public string PartyTypeId { get; set; }
        public string PartyId { get; set; }
        public string payerMessage { get; set; }
        /// <summary>
        /// Amount and Currency are strings passed through as given; SendR2PReq has matching
        /// lowercase fields.
        /// </summary>
        public string Amount { get; set; }
        public string Currency { get; set; }
    }
}
