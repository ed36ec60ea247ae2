/*
 * Holds grouped totals under a GroupName: amount, count, tips and fees. The Date subclass adds
 * only TDate to the same totals.
 */
using System;
namespace Common.DbPropertyLayer
{
	public class TransactionSelectByMerchantRef
	{
		public virtual string GroupName { get; set; }
		public virtual decimal TotalAmount { get; set; }
		public virtual int TotalCount { get; set; }
		public virtual decimal TotalTipsAmount { get; set; }
		public virtual decimal TotalFeesAmount { get; set; }
	}

	public class TransactionSelectByMerchantRefDate : TransactionSelectByMerchantRef
	{
		public virtual DateTime TDate { get; set; }
	}
}
