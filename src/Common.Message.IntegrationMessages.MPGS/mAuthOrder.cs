/*
 * Order fields of an MPGS message: amount and currency kept as strings, and the sub-merchant as a
 * nested object.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class mAuthOrder
    {
        public string amount { get; set; }
        public MPGSOrderSubMerchant subMerchant { get; set; }
        public string currency { get; set; }
    }
}
