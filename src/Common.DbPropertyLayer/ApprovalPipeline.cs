/*
 * Holds one request that needs approval: its maker and creation date, an optional checker and
 * checking date, and numeric status, action and operation codes. The request itself and the prior
 * data are kept as serialized strings.
 */
using System;

namespace Common.DbPropertyLayer
{
	/// <summary>
	/// ApprovalPipeline class
	/// </summary>
	public class ApprovalPipeline
	{
		public ApprovalPipeline()
		{
		}

		public virtual long Id { get; set; }

		public virtual int MakerId { get; set; }

		/// <summary>
		/// Nullable, as CheckingDate is, so a request can exist with no checker recorded.
		/// </summary>
		public virtual int? CheckerId { get; set; }

		public virtual DateTime CreationDate { get; set; }

		public virtual DateTime? CheckingDate { get; set; }

		public virtual long BankId { get; set; }

		public virtual int Status { get; set; }

		public virtual int ActionType { get; set; }

		public virtual int OperationType { get; set; }

		public virtual string RejectReason { get; set; }

		public virtual string SerializedRequest { get; set; }

		public virtual string OldDataUpdateSerialized { get; set; }

		public virtual long? ParentId { get; set; }

		public virtual string MagicField { get; set; }
	}


}
