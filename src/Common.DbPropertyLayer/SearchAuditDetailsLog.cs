/*
 * Holds one audit search result row: session, user and IP, action date and value, operation and
 * action codes, and checker and destination names.
 */
using System;
namespace Common.DbPropertyLayer
{
	public class SearchAuditDetailsLog
	{
		/// <summary>
		/// Only TotalCount is virtual, so a proxy subclass can override it and none of the other
		/// properties.
		/// </summary>
		public virtual int TotalCount { get; set; }
		public string IPAddress { get; set; }
		public string UserName { get; set; }
		public string SessionID { get; set; }
		public int AuditLogId { get; set; }
		public DateTime ActionDate { get; set; }
		public string ActionValue { get; set; }
		public int? OperationType { get; set; }

		public string OldDataUpdateSerialized { get; set; }
		public int? ActionType { get; set; }
		public string CheckerName { get; set; }
		public string DestinationName { get; set; }
	}
}
