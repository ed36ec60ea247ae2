/*
 * Groups a merchant's identity, an optional Amount and a withdrawal flag with a list of
 * AMSTransactionSearch rows.
 */
using System.Collections.Generic;


namespace Common.DbPropertyLayer
{
	public class MerchantAMSBalance
	{
		#region Fields
		public virtual long MerchantRefID { get; set; }
		public virtual long MerchantID { get; set; }
		public virtual string MerchantName { get; set; }
		public virtual decimal? Amount { get; set; }
		public virtual bool IsWithdrawal { get; set; }
		/// <summary>
		/// Has no initializer, so Transactions stays null until set.
		/// </summary>
		public virtual List<AMSTransactionSearch> Transactions { get; set; }
		#endregion
	}
}
