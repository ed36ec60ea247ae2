/*
 * Holds 3-D Secure results as strings: transactionId, acsEci and authenticationToken;
 * MPGSAuthentication nests it under "3ds".
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class MPGS3DSecure
    {
        public string transactionId { get; set; }
        public string acsEci { get; set; }
        public string authenticationToken { get; set; }
    }
}
