/*
 * Records one communication event. It holds optional links to a transaction, a message type and
 * format, a merchant and a terminal, plus batch, file index and prefix, service name and
 * timestamps, and gathers any exception logs raised under it.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    using System.Collections.Generic;
    
    public class CommunicationLog
    {
        public long Id { get; set; }
        public Nullable<long> TransactionLogId { get; set; }
        public Nullable<int> MessageTypeId { get; set; }
        public Nullable<int> MessageFormatId { get; set; }
        public Nullable<int> BatchId { get; set; }
        public Nullable<System.DateTime> InsertionDate { get; set; }
        public Nullable<System.DateTime> LastUpdateDate { get; set; }
        /// <summary>
        /// A string, unlike the DateTime insertion and update fields, so it holds whatever text it
        /// is given and must be parsed before it can be compared.
        /// </summary>
        public string RequestDateTime { get; set; }
        public string ServiceName { get; set; }
        public Nullable<int> MerchantRefId { get; set; }
        public Nullable<int> TerminalNodeId { get; set; }
        public Nullable<int> FileIndex { get; set; }
        public string FilePrefix { get; set; }
    
        public virtual CommuncationMessageType CommuncationMessageType { get; set; }
        public virtual ICollection<ExceptionLog> ExceptionLogs { get; set; }
        public virtual Merchant Merchant { get; set; }
        public virtual CommunicationMessageFormat CommunicationMessageFormat { get; set; }
        public virtual Terminal Terminal { get; set; }
        public virtual Transaction Transaction { get; set; }

        /// <summary>
        /// ExceptionLogs starts empty so entries can be added at once.
        /// </summary>
        public CommunicationLog()
        {
            this.ExceptionLogs = new HashSet<ExceptionLog>();
        }
    }
}
