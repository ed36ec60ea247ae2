/*
 * Stores an audit message for an AMS transaction with an optional time, referenced both by
 * AMSTxnID and by TrxnId.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class AMSTransactionAudit
    {
        public long AMSTransactionAuditId { get; set; }
        public string AuditMessage { get; set; }
        public int? AMSTxnID { get; set; }
        public DateTime? CreateDateTime { get; set; }
        public long? TrxnId { get; set; }
    }
}
