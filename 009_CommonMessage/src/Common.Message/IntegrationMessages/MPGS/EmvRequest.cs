using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>EMV data of an MPGS card-present request, by tag</summary>
    public class EmvRequest
    {
    }
}
