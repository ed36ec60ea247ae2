/*
 * Holds a report row with an optional BankId and SVADate; Value and Volume are strings, not
 * numeric types.
 */
using System;
namespace Common.DbPropertyLayer
{
	public class BankSVADetailsReport
	{
		public virtual long Id { get; set; }
		public virtual long? BankId { get; set; }
		public virtual string TransactionType { get; set; }
		public virtual string Value { get; set; }
		public virtual string Volume { get; set; }
		public virtual DateTime? SVADate { get; set; }
		public virtual DateTime? InsertionDateTime { get; set; }

	}
}
