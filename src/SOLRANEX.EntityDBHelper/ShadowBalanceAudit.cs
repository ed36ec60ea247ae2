/*
 * Audit message for a merchant with a required creation time and optional original transaction,
 * method and transaction type ids; Merchant is its navigation property.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class ShadowBalanceAudit
    {
        public long ShadowBalanceAuditId { get; set; }
        public int MerchantRefId { get; set; }
        public Nullable<long> OriginalTrxnId { get; set; }
        public string AuditMessage { get; set; }
        public System.DateTime CreateDate { get; set; }
        public Nullable<int> MethodId { get; set; }
        public Nullable<int> TransactionTypeId { get; set; }
    
        public virtual Merchant Merchant { get; set; }
    }
}
