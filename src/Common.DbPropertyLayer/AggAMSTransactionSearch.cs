/*
 * Carries one aggregated search row for a merchant: transaction totals, two MDR values, settlement
 * account data and withdrawal amounts, with all money held as decimal.
 */
namespace Common.DbPropertyLayer
{
	public class AggAMSTransactionSearch
	{
		public virtual int TotalTransactionCount { get; set; }
		public virtual decimal TotalTransactionNetAmount { get; set; }
		public virtual decimal TotalTransactionAmount { get; set; }
		public virtual decimal TotalNetAmount { get; set; }
		public virtual decimal TotalAmount { get; set; }
		public virtual decimal TotalConsumerAmount { get; set; }
		public virtual decimal MerchnatMDR { get; set; }
		public virtual decimal BankMDR { get; set; }
		public virtual long MerchantID { get; set; }
		public virtual string MerchantName { get; set; }
		/// <summary>
		/// A string here, whereas other classes in this namespace hold MerchantRefID as int or
		/// long.
		/// </summary>
		public virtual string MerchantRefID { get; set; }
		public virtual string SettBankAccNumber { get; set; }
		/// <summary>
		/// Nullable, so a row may carry no account type.
		/// </summary>
		public virtual int? SettlementAccountType { get; set; }
		public virtual decimal WithdrawalAmount { get; set; }
		public virtual decimal TotalWithdrawalAmount { get; set; }
		public virtual decimal RemainingAmount { get; set; }
		public virtual bool IsWithdrawal { get; set; }
		public virtual int CurrencyID { get; set; }
	}
}
