/*
 * Carries terminal and cardholder-authentication descriptors as free strings: interface mode,
 * operation environment, device type and model, terminal operator, dedicated file, and the
 * cardholder authentication method, entity and capability. Nothing here checks these values.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.EPG
{
    /// <summary>Part of an EPG request</summary>
    public class ExtraParameters
    {
        public string TerminalInterfaceMode { get; set; }
        public string OperationEnvironment { get; set; }
        public string CardHolderAuthenticationMethod { get; set; }
        public string DedicatedFile { get; set; }
        public string DeviceType { get; set; }
        public string TerminalOperator { get; set; }
        public string CardHolderAuthenticationEntity { get; set; }
        public string TerminalModel { get; set; }
        public string CardHolderAuthCapability { get; set; }
    }
}
