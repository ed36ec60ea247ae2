using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.EPG
{
    /// <summary>The EPG answer to an authorization</summary>
    public class AuthorizationRes : ExternalResponseBase
    {
        /// <summary>
        /// Derives from ExternalResponseBase, not from EPGRes as RegistrationRes does.
        /// </summary>
        public EPGTransaction Transaction { get; set; }
    }
}
