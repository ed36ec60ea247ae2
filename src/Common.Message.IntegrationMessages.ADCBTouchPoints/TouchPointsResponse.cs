using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.ADCBTouchPoints
{
    /// <summary>The response part of an ADCB touch points answer</summary>
    public class TouchPointsResponse
    {
        public string requestId { get; set; }
        public string approvalCode { get; set; }
        public string errorDesc { get; set; }
        public string redeemedTouchPoints { get; set; }
    }
}
