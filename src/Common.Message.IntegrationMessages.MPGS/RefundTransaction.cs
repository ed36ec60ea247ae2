using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class RefundTransaction
    {
        public string currency { get; set; }
        public decimal amount { get; set; }
    }
}
