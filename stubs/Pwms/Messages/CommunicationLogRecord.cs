// Stands in for the PWMS wallet host: one record of its communication log, one per request received; on the wire it
// has the shape of the program's CommunicationLogPwmsSearch, and it keeps what the searches filter on besides.
using System;
using Newtonsoft.Json;

namespace Stubs.Pwms.Messages
{
    public class CommunicationLogRecord
    {
        public long Id { get; set; }

        /// <summary>The request as received.</summary>
        public string InternalRequest { get; set; }

        /// <summary>The answer as sent.</summary>
        public string InternalResponse { get; set; }

        /// <summary>What the host sent on to a further host: the stand-in reaches none, so always null.</summary>
        public string ExternalRequest { get; set; }

        public string ExternalResponse { get; set; }

        /// <summary>The request's TxnId, where it has one.</summary>
        public int? TransactionLogId { get; set; }

        /// <summary>The request's TID (or TerminalIDForWallet), where it has one.</summary>
        public string TerminalID { get; set; }

        /// <summary>The request's MID, where it has one.</summary>
        public string MerchantID { get; set; }

        public DateTime? InsertionDate { get; set; }

        public DateTime? LastUpdateDate { get; set; }

        /// <summary>The action the request was posted to.</summary>
        [JsonIgnore]
        public string Action { get; set; }

        /// <summary>The calling client: the request's ChannelId.</summary>
        [JsonIgnore]
        public string ClientId { get; set; }

        /// <summary>The request's TahweelSchemeID, where it has one.</summary>
        [JsonIgnore]
        public string Scheme { get; set; }

        /// <summary>The Tahweel merchant id the answer gave (MerchantIdTahweel), where it gave one.</summary>
        [JsonIgnore]
        public string TahweelMID { get; set; }
    }
}
