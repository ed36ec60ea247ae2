using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MOMOPayNotification
{
    /// <summary>The payment notification a MoMo Pay notification adapter is given</summary>
    public class NotificationReq : Common.Message.IntegrationMessages.ExternalRequestBase
    {
        public string body { get; set; }
        public string from { get; set; }
        public string to { get; set; }
    }
}
