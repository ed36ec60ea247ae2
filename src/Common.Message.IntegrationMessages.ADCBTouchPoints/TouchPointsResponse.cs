using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.ADCBTouchPoints
{
    /// <summary>The response part of an ADCB touch points answer</summary>
    public class TouchPointsResponse
    {
    }
}
