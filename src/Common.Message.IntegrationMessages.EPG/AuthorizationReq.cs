/*
 * An EPG authorization request that carries all of its data in a single Authorization object.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.EPG
{
    /// <summary>An EPG request</summary>
    public class AuthorizationReq : ExternalRequestBase
    {
        public EPGAuthorization Authorization { get; set; }
    }
}
