using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.ADCBTouchPoints
{
    /// <summary>The ADCB touch points answer to a payment reversal</summary>
    public class PaymentReversalRes
    {
        public TouchPointsResponse response { get; set; }
    }
}
