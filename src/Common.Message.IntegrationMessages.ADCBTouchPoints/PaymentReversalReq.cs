using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.ADCBTouchPoints
{
    /// <summary>An ADCB touch points request</summary>
    public class PaymentReversalReq : ExternalRequestBase
    {
    }
}
