using System;

namespace Common.DbPropertyLayer
{
	/// <summary>
	/// NPSSettlement Class.
	/// </summary>
	public class NPSSettlement
	{
		/// <summary>
		/// Description gets or sets the Id.
		/// </summary>
		public virtual long Id { get; set; }

		/// <summary>
		/// Description gets or sets Settlement Date.
		/// </summary>
		public virtual DateTime SettlementDate { get; set; }

		/// <summary>
		/// Description gets or sets the lastTransactionId.
		/// </summary>
		public virtual long LastTransactionId { get; set; }

		/// <summary>
		/// bank Id.
		/// </summary>
		public virtual long BankId { get; set; }
	}

}
