using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MOMOPay
{
    /// <summary>A MoMo Pay payment notification, second version</summary>
    public class MOMOPayNotificationV2ExternalReq : ExternalRequestBase
    {
    }
}
