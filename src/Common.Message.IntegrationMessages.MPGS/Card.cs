/*
 * Holds a card number, a security code and an MPGReqExpiry month and year, all as strings.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class Card
    {
        public string number { get; set; }
        public string securityCode { get; set; }
        public MPGReqExpiry expiry { get; set; }
    }
}
