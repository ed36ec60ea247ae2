/*
 * Carries a TrxnStatus flag, current and old balance, current and new running credit and debit
 * totals, current and new credit counts, and an int limit status.
 */
namespace Common.DbPropertyLayer
{
	public class UpdateShadowBalance
	{
		public virtual bool TrxnStatus { get; set; }
		public virtual decimal CurrentBalance { get; set; }
		public virtual decimal OldBalance { get; set; }
		public virtual decimal CurrentRunningCR { get; set; }
		public virtual decimal CurrentRunningDR { get; set; }
		/// <summary>
		/// Counts here are long, while UpdateRefundShadowBalance keeps its counts as decimal.
		/// </summary>
		public virtual long CurrentRunningCRCount { get; set; }
		public virtual int TransactionLimitStatus { get; set; }
		public virtual decimal NewRunningCR { get; set; }
		public virtual decimal NewRunningDR { get; set; }
		public virtual long NewRunningCRCount { get; set; }
	}
}
