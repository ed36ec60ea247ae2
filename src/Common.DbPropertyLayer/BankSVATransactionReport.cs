/*
 * Holds a transaction report row for a bank: an int type code, optional Amount and TotalAmount,
 * processing and message codes, and an optional merchant reference.
 */
using System;

namespace Common.DbPropertyLayer
{
	public class BankSVATransactionReport
	{
		public virtual long Id { get; set; }
		public virtual long BankId{ get; set; }
		public virtual int TransactionType { get; set; }
		public virtual decimal? Amount { get; set; }
		public virtual string ProcessingCode { get; set; }
		public virtual string MessageTypeID { get; set; }
		public virtual int? MerchantRefId{ get; set; }
		public virtual decimal? TotalAmount { get; set; }
		public virtual DateTime? DateTime { get; set; }
	}
}
