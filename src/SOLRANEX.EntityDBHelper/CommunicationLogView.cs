/*
 * A flat row for a communication log listing. Each row holds one logged message's type, format,
 * service, merchant, terminal, bank, batch and transaction ids, plus a NumRows count, but no
 * references to other entities.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    #region IDb definition
    public class CommunicationLogView
    {
        /// <summary>
        /// NumRows is nullable, so a row may carry no count.
        /// </summary>
        public Nullable<long> NumRows { get; set; }
        public long Id { get; set; }
        public int MessageTypeId { get; set; }
        public Nullable<int> MessageFormatId { get; set; }
        public string ServiceName { get; set; }
        public Nullable<int> MerchantRefId { get; set; }
        public Nullable<int> TerminalNodeId { get; set; }
        public Nullable<System.DateTime> InsertionDate { get; set; }
        public Nullable<long> BankId { get; set; }
        public Nullable<long> TransactionLogId { get; set; }
        public Nullable<int> BatchId { get; set; }
    }
    #endregion
}
