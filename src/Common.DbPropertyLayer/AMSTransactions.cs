/*
 * Holds one transaction row: a TxnId that may be null, a type id, decimal amount and fee fields,
 * and settled, withdrawal and suspect flags with optional dates.
 */
using System;
namespace Common.DbPropertyLayer
{
	public class AMSTransactions
	{
		#region Fields

		public virtual long AMSTransactionId { get; set; }
		public virtual long? TxnId { get; set; }
		public virtual int TransactionTypeId { get; set; }
		public virtual decimal Amount { get; set; }
		/// <summary>
		/// Held as decimal here, while AMSTransactionSearch holds CRDRType as int.
		/// </summary>
		public virtual decimal CRDRType { get; set; }
		public virtual decimal MDRCalcValue { get; set; }
		public virtual decimal ConvFees { get; set; }
		public virtual decimal Tips { get; set; }
		public virtual decimal AcqFees { get; set; }
		public virtual decimal NetAmount { get; set; }
		public virtual decimal ConsumerAmount { get; set; }
		public virtual DateTime? CreateDateTime { get; set; }
		public virtual DateTime? UpdateDateTime { get; set; }
		public virtual bool IsSettled { get; set; }
		public virtual int? MerchantRefID { get; set; }
		public virtual bool IsWithdrawal { get; set; }
		public virtual bool IsSuspect { get; set; }
		public virtual DateTime? SuspectDate { get; set; }
		/// <summary>
		/// The only property in this class that isn't virtual, so a subclass can't override it.
		/// </summary>
		public string ExternalReferenceId { get; set; }
		#endregion

	}
}
