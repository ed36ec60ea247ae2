/*
 * Holds one audit message for a MerchantRefId, with an optional original transaction id, method id
 * and transaction type id.
 */
using System;
namespace Common.DbPropertyLayer
{
	public class ShadowBalanceAudit
	{
		public virtual long ShadowBalanceAuditId { get; set; }
		public virtual int MerchantRefId { get; set; }
		public virtual long? OriginalTrxnId { get; set; }
		public virtual string AuditMessage { get; set; }
		public virtual DateTime CreateDate { get; set; }
		public virtual int? MethodId { get; set; }
		public virtual int? TransactionTypeId { get; set; }
	}
}
