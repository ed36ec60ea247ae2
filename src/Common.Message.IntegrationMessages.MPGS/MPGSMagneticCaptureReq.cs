/*
 * Groups a magnetic capture body: sourceOfFunds with card number and expiry, a transaction with
 * currency, authorizationCode, amount and source, an apiOperation, and POS terminal fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>An MPGS capture request of a card-present (magnetic stripe) payment</summary>
    public class MPGSMagneticCaptureReq : ExternalRequestBase
    {
        public SourceOfFundsMagneticCaptureReq sourceOfFunds { get; set; }
        public TransactionMagneticCaptureReq transaction { get; set; }
        public string apiOperation { get; set; }
        public PosTerminalMagneticCaptureReq posTerminal { get; set; }
    }
}
