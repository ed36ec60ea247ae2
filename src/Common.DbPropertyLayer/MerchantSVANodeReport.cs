/*
 * Has the same fields as BankSVANodeReport, but tied to a required int MerchantRefID instead of an
 * optional BankId; balances stay strings.
 */
using System;
namespace Common.DbPropertyLayer
{
	public class MerchantSVANodeReport
	{
		public virtual long Id { get; set; }
		public virtual int MerchantRefID { get; set; }
		public virtual string OpeningBalance { get; set; }
		public virtual string FundMovement { get; set; }
		public virtual string ClosingBalance { get; set; }
		public virtual DateTime? SVADate { get; set; }
		public virtual DateTime? InsertionDateTime { get; set; }
	}
}
