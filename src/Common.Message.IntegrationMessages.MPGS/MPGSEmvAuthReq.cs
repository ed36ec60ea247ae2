/*
 * Holds a chip-card authorization body: apiOperation, a Transaction source and reference, an Order
 * amount, currency and sub-merchant, PosTerminal details, and a SourceOfFunds with the CardEmv
 * data.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>An MPGS REST request body</summary>
    public class MPGSEmvAuthReq : ExternalRequestBase
    {
        public string apiOperation { get; set; }
        public Transaction transaction { get; set; }
        public Order order { get; set; }
        public PosTerminal posTerminal { get; set; }
        public SourceOfFunds sourceOfFunds { get; set; }
    }
}
