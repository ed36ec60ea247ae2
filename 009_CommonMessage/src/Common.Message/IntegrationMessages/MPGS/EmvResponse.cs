using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>EMV data of an MPGS answer, each property named by its tag</summary>
    public class EmvResponse
    {
    }
}
