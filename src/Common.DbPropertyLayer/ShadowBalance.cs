/*
 * Holds a balance for a MerchantRefId and AccType: current and booked balance, running credit and
 * debit totals, a limit, a record status and update time.
 */
using System;
namespace Common.DbPropertyLayer
{
	public class ShadowBalance
	{
		public virtual long Id { get; set; }
		public virtual int MerchantRefId { get; set; }
		public virtual int AccType { get; set; }
		public virtual decimal CurrentBalance { get; set; }
		public virtual decimal RunningCR { get; set; }
		public virtual decimal RunningDR { get; set; }
		public virtual decimal BalanceLimit { get; set; }
		public virtual int RecStatus { get; set; }
		public virtual DateTime UpdateDate { get; set; }
		public virtual decimal BookedBalance { get; set; }
	}
}
