/*
 * Records a timestamped audit message that may be tied to an AMSBalance row through AMSBalanceId.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class AMSBalanceAudit
    {
        public long AuditId { get; set; }
        public string AuditMessage { get; set; }
        public DateTime CreateDate { get; set; }
        public long? AMSBalanceId { get; set; }
    }
}
