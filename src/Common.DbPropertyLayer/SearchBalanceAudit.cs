using System;
namespace Common.DbPropertyLayer
{
	public class SearchBalanceAudit
	{
		public virtual long MerchantRefId { get; set; }
		public virtual string AuditMessage { get; set; }
		public virtual DateTime? CreateDate { get; set; }
		public virtual string MerchantName { get; set; }
		/// <summary>
		/// MerchantRefId is a long here, though ShadowBalanceAudit holds it as an int.
		/// </summary>
		public virtual int TotalCount { get; set; }
		public virtual int? MethodId { get; set; }
		public virtual int? TransactionTypeId { get; set; }
	}
}
