/*
 * Reversal request data contract carrying merchant and terminal entities, an ExternalRequestBase
 * message, a host id, a trace number, and the amounts and local date as strings.
 */
using Common.DbPropertyLayer;
using Common.Message.IntegrationMessages;
using Framework.Definitions;
using System.Runtime.Serialization;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class ReversalTransactionReq : RequestBase
    {
        [DataMember]
        public Merchant CurrentMerchant { get; set; }
        [DataMember]
        public Terminal CurrentTerminal { get; set; }

        /// <summary>
        /// Declared as ExternalRequestBase, so a derived message assigned here has to be a known
        /// type for the data contract serializer to write it.
        /// </summary>
        [DataMember]
        public ExternalRequestBase Message { get; set; }

        [DataMember]
        public int HostId { get; set; }

        [DataMember]
        public string SystemTraceNr { get; set; }

        [DataMember]
        public string FingerPrintReference { get; set; }

        [DataMember]
        public string AmountTrxn { get; set; }

        [DataMember]
        public string TipAmount { get; set; }

        [DataMember]
        public string FeeAmount { get; set; }

        [DataMember]
        public string DateTimeLocalTrxn { get; set; }

        [DataMember]
        public bool IsWebRequest { get; set; }
    }
}
