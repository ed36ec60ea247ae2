/*
 * Holds one logged action: its date, name and value, the AuditId it sits under, and optional
 * pipeline, action, operation and bank fields. AuditConfigurationChangeAction extends this class
 * with old and new values.
 */
using System;

namespace Common.DbPropertyLayer
{
	/// <summary>
	/// Summary description for AuditactionLog
	/// </summary>
	public class AuditactionLog
	{
		public AuditactionLog()
		{
		}

		public virtual int Id { get; set; }

		public virtual int AuditId { get; set; }

		public virtual DateTime ActionDate { get; set; }

		public virtual string ActionName { get; set; }

		public virtual string ActionValue { get; set; }

		public virtual long? PipelineId { get; set; }

		public virtual int? ActionType { get; set; }

		public virtual int? OperationType { get; set; }

		public virtual string OldDataUpdateSerialized { get; set; }

		public virtual string Destination { get; set; }

		public virtual long? BankId { get; set; }
	}

}
