/*
 * Records one settlement entry: optional merchant and bank ids, a settlement date, a creation time
 * and an int file type code.
 */
using System;
namespace Common.DbPropertyLayer
{
	public class SettlementAudit
	{
		#region Fields

		public virtual long SettlementAuditId { get; set; }
		public virtual long? MerchantRefId { get; set; }
		public virtual long? BankId { get; set; }
		public virtual DateTime? SettlementDate { get; set; }
		public virtual DateTime? CreateDateTime { get; set; }
		public virtual int? SettlementFileType { get; set; }
		#endregion
	}
}
