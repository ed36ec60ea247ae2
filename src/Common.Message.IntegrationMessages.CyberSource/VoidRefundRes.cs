/*
 * The CyberSource answer to a refund void. Unlike the other void answers, it carries a status
 * string alongside the id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.CyberSource
{
    /// <summary>A CyberSource REST answer</summary>
    public class VoidRefundRes
    {
        public string status { get; set; }
        public string id { get; set; }
        public ClientReferenceInformation clientReferenceInformation { get; set; }
    }
}
