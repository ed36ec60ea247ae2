/*
 * Carries a notification as three strings, body, from and to; with default Newtonsoft settings
 * these lowercase names are also the JSON keys.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MOMOPay
{
    /// <summary>A MoMo Pay payment notification</summary>
    public class MOMOPayNotificationExternalReq : ExternalRequestBase
    {
        public string body { get; set; }
        public string from { get; set; }
        public string to { get; set; }
    }
}
