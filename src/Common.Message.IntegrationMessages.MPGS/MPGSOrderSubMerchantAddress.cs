/*
 * Holds the city, company, country and street of a sub-merchant, all as strings that are not
 * checked here.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class MPGSOrderSubMerchantAddress
    {
        public string city { get; set; }
        public string company { get; set; }
        public string country { get; set; }
        public string street { get; set; }
    }
}
