/*
 * Holds one audit record: session id, IP address, user name, free-text Data and an optional
 * UserId.
 */
namespace Common.DbPropertyLayer
{
	/// <summary>
	/// Summary description for Audit
	/// </summary>
	public class Audit
	{
		public Audit()
		{
		}

		public virtual int AuditId { get; set; }

		public virtual string SessionId { get; set; }

		public virtual string IpAddress { get; set; }

		public virtual string UserName { get; set; }

		public virtual string Data { get; set; }

		/// <summary>
		/// Nullable, so a record can carry a UserName without a UserId.
		/// </summary>
		public virtual int? UserId { get; set; }
	}
}
