/*
 * Holds one balance row: a long Balance for an int MerchantRefID, its last update time and an
 * optional decimal MaxBalanceLimit.
 */
using System;

namespace Common.DbPropertyLayer
{
	public class AMSBalance
	{
		#region Fields

		public virtual long AMSBalanceId { get; set; }
		public virtual int MerchantRefID { get; set; }
		public virtual long Balance { get; set; }
		public virtual DateTime LastUpdateDate { get; set; }
		public virtual decimal? MaxBalanceLimit { get; set; }

		#endregion
	}
}
