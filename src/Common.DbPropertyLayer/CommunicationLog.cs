/*
 * Logs one communication exchange as four strings: the internal request and response and the
 * external request and response. Optional ids tie the row to a transaction log, message type,
 * message format, batch, merchant and terminal node, plus a file index and prefix. All of these
 * ids and both timestamps are nullable, so a row can be stored without them.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class CommunicationLog
    {
        public CommunicationLog(){ }
        public virtual long Id { get; set; }
        public virtual string InternalRequest { get; set; }
        public virtual string InternalResponse { get; set; }
        public virtual string ExternalRequest { get; set; }
        public virtual string ExternalResponse { get; set; }
        public virtual Nullable<long> TransactionLogId { get; set; }
        public virtual Nullable<int> MessageTypeId { get; set; }
        public virtual Nullable<int> MessageFormatId { get; set; }
        public virtual Nullable<int> BatchId { get; set; }
        public virtual Nullable<System.DateTime> InsertionDate { get; set; }
        public virtual Nullable<System.DateTime> LastUpdateDate { get; set; }
        /// <summary>
        /// A string, unlike the DateTime fields above; this class does not fix its format.
        /// </summary>
        public virtual string RequestDateTime { get; set; }
        public virtual string ServiceName { get; set; }
        public virtual Nullable<int> MerchantRefId { get; set; }
        public virtual Nullable<int> TerminalNodeId { get; set; }
        public virtual Nullable<int> FileIndex { get; set; }
        public virtual string FilePrefix { get; set; }
    }
}
