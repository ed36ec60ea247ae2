/*
 * Describes a chip card: number, Expiry, sequenceNumber, track2, the EmvRequest and EmvResponse
 * tag values, and a pin holding encryptionState, keySerialNumber and payload.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class CardEmv
    {
        public string number { get; set; }
        public Expiry expiry { get; set; }
        public string sequenceNumber { get; set; }
        public string track2 { get; set; }
        public EmvRequest emvRequest { get; set; }
        public EmvResponse emvResponse { get; set; }
        public SourceOfFundsProvidedCardPin pin { get; set; }
    }
}
