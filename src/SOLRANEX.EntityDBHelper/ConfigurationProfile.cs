/*
 * A versioned configuration profile that groups parameter values and links to the terminals,
 * terminal templates and configuration-change audit entries that refer to it. The constructor
 * creates empty HashSets for its four collections so callers can add to them at once. The two
 * single ConfigurationProfile references are left null.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    #region IDb definition

    public class ConfigurationProfile
    {
        public ConfigurationProfile()
        {
            this.AuditActionLog_AuditConfigurationChangeAction = new HashSet<AuditActionLog_AuditConfigurationChangeAction>();
            this.ConfigurationProfileParamters = new HashSet<ConfigurationProfileParamter>();
            this.Terminals = new HashSet<Terminal>();
            this.TerminalTemplates = new HashSet<TerminalTemplate>();
        }

        public int Id { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public string ConfigurationVersion { get; set; }
        public Nullable<System.DateTime> LastModifiedDate { get; set; }
        /// <summary>
        /// VersionMD5 and CompressedVersionMD5 are plain strings; nothing here computes them or
        /// checks them against ConfigurationVersion.
        /// </summary>
        public string VersionMD5 { get; set; }
        public string CompressedVersionMD5 { get; set; }

        public virtual ICollection<AuditActionLog_AuditConfigurationChangeAction> AuditActionLog_AuditConfigurationChangeAction { get; set; }
        public virtual ICollection<ConfigurationProfileParamter> ConfigurationProfileParamters { get; set; }
        /// <summary>
        /// Both of these properties are of type ConfigurationProfile, so one profile can reference
        /// another.
        /// </summary>
        public virtual ConfigurationProfile ConfigurationProfiles1 { get; set; }
        public virtual ConfigurationProfile ConfigurationProfile1 { get; set; }
        public virtual ICollection<Terminal> Terminals { get; set; }
        public virtual ICollection<TerminalTemplate> TerminalTemplates { get; set; }
    }
    #endregion
}
