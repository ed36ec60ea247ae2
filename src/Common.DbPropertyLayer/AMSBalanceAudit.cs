/*
 * Holds one audit text with its creation time and the AMSBalanceId value it is stored against.
 */
using System;
namespace Common.DbPropertyLayer
{
	public class AMSBalanceAudit
	{
		#region Fields

		public virtual long AuditId { get; set; }
		public virtual string AuditMessage { get; set; }
		public virtual long AMSBalanceId { get; set; }
		public virtual DateTime CreateDate { get; set; }
		#endregion
	}
}
