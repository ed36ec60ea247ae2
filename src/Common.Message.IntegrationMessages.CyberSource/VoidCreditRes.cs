/*
 * The CyberSource answer to a credit void: an id plus client reference information.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.CyberSource
{
    /// <summary>A CyberSource REST answer</summary>
    public class VoidCreditRes
    {
        public string id { get; set; }
        public ClientReferenceInformation clientReferenceInformation { get; set; }
    }
}
