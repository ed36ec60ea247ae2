/*
 * Sends an apiOperation and a transaction; the property's type is the lowercase transaction, which
 * is distinct from Transaction.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>An MPGS REST request body</summary>
    public class MPGSCaptureReq : ExternalRequestBase
    {
        public string apiOperation { get; set; }
        public transaction transaction { get; set; }
    }
}
