/*
 * Holds one dashboard transaction row: date, optional amount, fee and tip, response code, type and
 * method ids, and refund and capture flags, plus TotalCount and TotalAmount.
 */
using System;
namespace Common.DbPropertyLayer
{
	public class SearchTransactionForDashBoard
	{
		public virtual int TotalCount { get; set; }
		public decimal TotalAmount { get; set; }
		public virtual DateTime? Date { get; set; }
		public virtual decimal? Amount { get; set; }
		public virtual int MerchantRefId { get; set; }
		public virtual int? ResponseCode { get; set; }
		public virtual int TxnTypeId { get; set; }
		public int TerminalTypeId { get; set; }
		public virtual decimal? FeeAmount { get; set; }
		public virtual decimal? TipAmount { get; set; }
		public virtual bool IsRefund { get; set; }

		public virtual bool? IsCaptured { get; set; }
		/// <summary>
		/// MerchantId is a nullable decimal and TerminalId a decimal here, unlike the string ids in
		/// other classes.
		/// </summary>
		public virtual decimal? MerchantId { get; set; }
		public virtual decimal TerminalId { get; set; }
		public virtual int TransactionMethodId { get; set; }
	}
}
