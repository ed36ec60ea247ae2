/*
 * Describes a sub-merchant on the order: bank industry code, identifier, phone, registered and
 * trading names, and an address; Order and MPGSPayOrder both nest it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class MPGSOrderSubMerchant
    {
        public string bankIndustryCode { get; set; }
        public string identifier { get; set; }
        public string phone { get; set; }
        public string registeredName { get; set; }
        public string tradingName { get; set; }
        public MPGSOrderSubMerchantAddress address { get; set; }
    }
}
