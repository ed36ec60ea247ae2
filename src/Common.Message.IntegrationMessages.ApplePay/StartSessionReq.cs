/*
 * Apple Pay payment session data: the initiative and its context, the merchant identifier and the
 * display name, each as a string.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.ApplePay
{
    /// <summary>Apple Pay payment session request</summary>
    public class StartSessionReq : ExternalRequestBase
    {
        public string initiativeContext { get; set; }
        public string merchantIdentifier { get; set; }
        public string displayName { get; set; }
        public string initiative { get; set; }
    }
}
