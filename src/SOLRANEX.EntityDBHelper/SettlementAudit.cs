/*
 * Audit row for a settlement with merchant and bank ids, settlement date, creation time and file
 * type; every column except the key is nullable.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class SettlementAudit
    {
        public long SettlementAuditId { get; set; }
        public Nullable<long> MerchantRefId { get; set; }
        public Nullable<long> BankId { get; set; }
        public Nullable<System.DateTime> SettlementDate { get; set; }
        public Nullable<System.DateTime> CreateDateTime { get; set; }
        public Nullable<int> SettlementFileType { get; set; }
    }
}
