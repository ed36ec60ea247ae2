/*
 * Carries one transaction search row: amount, fee and net fields, merchant id and name, type,
 * date, currency and settled or suspect flags. TotalCount, TotalAmount and TotalNetAmount sit on
 * the same object as these row values.
 */
using System;


namespace Common.DbPropertyLayer
{
	public class AMSTransactionSearch
	{
		/// <summary>
		/// The three Total fields belong to each row object rather than to a separate wrapper, so a
		/// reader takes them from a row.
		/// </summary>
		public virtual int TotalCount { get; set; }
		public virtual long TotalNetAmount { get; set; }
		public virtual long TotalAmount { get; set; }
		public virtual int? TransactionTypeID { get; set; }
		/// <summary>
		/// Every amount field in this class is a long, so each holds whole numbers only; there is
		/// no decimal field here.
		/// </summary>
		public virtual long Amount { get; set; }
		public virtual long Tips { get; set; }
		public virtual int CRDRType { get; set; }
		public virtual long ConvFees { get; set; }
		public virtual long AcqFees { get; set; }
		public virtual long NetAmount { get; set; }
		public virtual long MerchantBalance { get; set; }
		public virtual long ConsumerAmount { get; set; }
		public virtual long MDRCalcValue { get; set; }
		public virtual long? MerchantMDRCalcValue { get; set; }
		public virtual long TxnId { get; set; }
		public virtual long MerchantID { get; set; }
		public virtual string MerchantName { get; set; }
		public virtual long MerchantRefID { get; set; }
		public virtual string TransactionType { get; set; }
		public virtual DateTime? TrxnDate { get; set; }
		public virtual long MerchantAllBalance { get; set; }
		public virtual bool IsSettled { get; set; }
		public virtual bool IsSuspect { get; set; }
		public virtual bool IsSettledByAggregator { get; set; }
		public virtual int CurrencyID { get; set; }
		/// <summary>
		/// Nullable, unlike CurrencyID, so a reader must allow for a missing value.
		/// </summary>
		public virtual int? DecimalPlace { get; set; }
		public virtual string URN { get; set; }
	}
}
