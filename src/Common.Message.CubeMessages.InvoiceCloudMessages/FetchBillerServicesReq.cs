/*
 * Request for biller services, identified by a card acceptor terminal and carrying an acceptor
 * code, hash, local time, language, version and a cash-out flag. Only CardAcceptorTerminalID uses
 * a plain DataMember and is always written; the other members set EmitDefaultValue false, so null
 * strings are left out when serialized.
 */
using Framework.Definitions.Cube;
using System;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.InvoiceCloudMessages
{
    [DataContract]
    public class FetchBillerServicesReq : CubeRequestBase
    {
        [DataMember]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CardAcceptorIDcode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string SecureHash { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string RequestLanguage { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Version { get; set; }
        /// <summary>
        /// A false value is left out, so a reader sees no member and keeps the default false.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public Boolean GetCashOutServices { get; set; }

    }
}
