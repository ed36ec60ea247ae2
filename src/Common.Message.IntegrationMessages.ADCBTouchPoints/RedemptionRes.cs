using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.ADCBTouchPoints
{
    /// <summary>The ADCB touch points answer to a redemption</summary>
    public class RedemptionRes
    {
        public TouchPointsResponse response { get; set; }
    }
}
