/*
 * Holds an audit message with its time and two optional ids, AMSTxnID and TrxnId; even
 * AMSTransactionAuditId is nullable.
 */
using System;
namespace Common.DbPropertyLayer
{
	public class AMSTransactionsAudit
	{
		#region Fields
		public virtual long? AMSTransactionAuditId { get; set; }
		public virtual long? AMSTxnID { get; set; }
		public virtual string AuditMessage { get; set; }
		public virtual DateTime? CreateDateTime { get; set; }
		public virtual long? TrxnId { get; set; }

		#endregion
	}
}
