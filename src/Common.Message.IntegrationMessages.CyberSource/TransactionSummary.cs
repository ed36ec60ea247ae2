/*
 * One transaction from a search: its id, its client reference, and the applications it ran
 * through, each with a reason code.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.CyberSource
{
    /// <summary>One transaction of a CyberSource transaction search</summary>
    public class TransactionSummary
    {
        public ClientReferenceInformation clientReferenceInformation { get; set; }
        public string id { get; set; }
        public ApplicationInformation applicationInformation { get; set; }
    }
}
