using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>EMV data of an MPGS card-present request, by tag</summary>
    public class EmvRequest
    {
        public string Emv82 { get; set; }
        public string EMV84 { get; set; }
        public string Emv5F34 { get; set; }
        public string Emv95 { get; set; }
        public string Emv9A { get; set; }
        public string Emv9C { get; set; }
        public string Emv5F2A { get; set; }
        public string Emv9F02 { get; set; }
        public string Emv9F10 { get; set; }
        public string Emv9F1A { get; set; }
        public string Emv9F26 { get; set; }
        public string Emv9F27 { get; set; }
        public string Emv9F33 { get; set; }
        public string Emv9F34 { get; set; }
        public string Emv9F36 { get; set; }
        public string Emv9F37 { get; set; }
    }
}
