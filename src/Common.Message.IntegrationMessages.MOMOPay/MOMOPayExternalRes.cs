using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MOMOPay
{
    /// <summary>A MoMo Pay answer as received: the request kind, HTTP status, address and body</summary>
    public class MOMOPayExternalRes : ExternalResponseBase
    {
        public string ResponseStr { get; set; }
        public Common.Constants.MOMOPayConstants.MOMOPayTransactionType MoMoPayTxnTypeId { get; set; }
        /// <summary>
        /// The HTTP status is kept apart from ResponseStr, so both the code and the body are
        /// recorded together.
        /// </summary>
        public System.Net.HttpStatusCode ResponseCode { get; set; }
        public string URL { get; set; }
    }
}
