using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.ApplePay
{
    /// <summary>Apple Pay payment session request</summary>
    public class StartSessionReq : ExternalRequestBase
    {
    }
}
