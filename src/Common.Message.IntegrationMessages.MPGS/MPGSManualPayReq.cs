/*
 * Builds a pay body: apiOperation, an MPGSPayOrder, card data under sourceOfFunds.provided.card, a
 * transaction source, 3-D Secure results under authentication, and a PaySession.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>An MPGS REST request body</summary>
    public class MPGSManualPayReq : ExternalRequestBase
    {
        public string apiOperation { get; set; }
        public MPGSPayOrder order { get; set; }
        public MPGSManualPaySourceOfFunds sourceOfFunds { get; set; }
        public MPGSPayTransaction transaction { get; set; }
        public MPGSAuthentication authentication { get; set; }
        public PaySession session { get; set; }
    }
}
