/*
 * Holds one logged exchange as text: the internal and external request and response bodies side by
 * side. It also keeps the transaction, terminal, merchant, format and batch references, and the
 * insertion and update timestamps.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    #region IDb definition
    public class CommunicationLog_20191027
    {
        public long Id { get; set; }
        public string InternalRequest { get; set; }
        public string InternalResponse { get; set; }
        public string ExternalRequest { get; set; }
        public string ExternalResponse { get; set; }
        public Nullable<long> TransactionLogId { get; set; }
        public Nullable<decimal> TerminalID { get; set; }
        public Nullable<decimal> MerchantID { get; set; }
        public Nullable<int> MessageTypeId { get; set; }
        public Nullable<int> MessageFormatId { get; set; }
        public Nullable<int> BatchId { get; set; }
        public Nullable<System.DateTime> InsertionDate { get; set; }
        public Nullable<System.DateTime> LastUpdateDate { get; set; }
        /// <summary>
        /// RequestDateTime is a string rather than a DateTime, so it is kept as given and nothing
        /// here parses or validates it.
        /// </summary>
        public string RequestDateTime { get; set; }
        public string ServiceName { get; set; }
    }
    #endregion
}
