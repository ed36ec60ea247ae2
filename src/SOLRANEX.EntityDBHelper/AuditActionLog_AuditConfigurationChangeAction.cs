/*
 * Captures the old and new value of one parameter in a configuration profile for an audit action
 * log entry.
 */
namespace SOLRANEX.EntityDBHelper
{
    public partial class AuditActionLog_AuditConfigurationChangeAction
    {
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public int Id { get; set; }
        public int ConfigurationProfileId { get; set; }
        public int ParameterId { get; set; }

        public virtual AuditActionLog AuditActionLog { get; set; }
        public virtual ConfigurationProfile ConfigurationProfile { get; set; }
        public virtual Parameter Parameter { get; set; }
    }
}
