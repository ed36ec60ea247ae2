/*
 * Holds the capture's transaction: currency, authorizationCode, amount and source, all strings, so
 * the amount's decimals are up to the caller.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Part of an MPGS REST message</summary>
    public class TransactionMagneticCaptureReq
    {
        public string currency { get; set; }
        public string authorizationCode { get; set; }
        public string amount { get; set; }
        public string source { get; set; }
    }
}
