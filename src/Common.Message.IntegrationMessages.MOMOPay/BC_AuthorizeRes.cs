using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MOMOPay
{
    /// <summary>The MoMo Pay answer to a bc-authorize request</summary>
    public class BC_AuthorizeRes
    {
        /// <summary>
        /// Newtonsoft matches names ignoring case but not underscores, so the underscores must
        /// stay.
        /// </summary>
        public string auth_req_id { get; set; }
    }
}
