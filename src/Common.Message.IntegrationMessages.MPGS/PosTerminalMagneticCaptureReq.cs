/*
 * Has the same fields as PosTerminal except serialNumber and cardholderActivated, and
 * MPGSMagneticCaptureReq uses it; every value is a string, so attended is text and not a bool.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class PosTerminalMagneticCaptureReq
    {
        public string inputCapability { get; set; }
        public string panEntryMode { get; set; }
        public string location { get; set; }
        public string lane { get; set; }
        public string attended { get; set; }
        public string onlineReasonCode { get; set; }
        public string cardPresenceCapability { get; set; }
    }
}
