/*
 * Describes a 3-D Secure redirect: a pageGenerationMode, a responseUrl, and a customized part with
 * the acsUrl and paReq.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class AuthenticationRedirect
    {
        public string pageGenerationMode { get; set; }
        public string responseUrl { get; set; }
        public AuthenticationRedirectCustomized customized { get; set; }
    }
}
