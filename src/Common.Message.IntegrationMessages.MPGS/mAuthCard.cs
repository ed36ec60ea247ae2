/*
 * Carries a card's expiry, number, sequence number, security code and PIN inside an MPGS REST
 * message; by default Newtonsoft.Json uses these lowercase property names as JSON keys.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class mAuthCard
    {
        public mAuthExpiry expiry { get; set; }
        public string number { get; set; }
        public string sequenceNumber { get; set; }
        public string securityCode { get; set; }
        public SourceOfFundsProvidedCardPin pin { get; set; }
    }
}
