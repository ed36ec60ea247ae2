/*
 * Holds one audit session: its session id, IP address, user name and data, an optional user, and
 * the action logs recorded under it, starting that list empty.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class Audit
    {
        public Audit()
        {
            AuditActionLogs = new HashSet<AuditActionLog>();
        }

        public int AuditID { get; set; }
        public string SessionID { get; set; }
        public string IPAddress { get; set; }
        public string UserName { get; set; }
        public string Data { get; set; }
        public int? UserId { get; set; }

        public virtual ICollection<AuditActionLog> AuditActionLogs { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
