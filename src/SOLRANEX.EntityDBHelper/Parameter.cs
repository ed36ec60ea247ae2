/*
 * Defines one configuration parameter: its name, label, type, properties, order and UI tab. It
 * also owns its list values, profile entries, defined tables and audit rows.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class Parameter
    {
        public Parameter()
        {
            // All four sets start empty, so a new parameter can take children at once; each is a
            // HashSet, so adding the same instance twice keeps one.
            this.AuditActionLog_AuditConfigurationChangeAction = new HashSet<AuditActionLog_AuditConfigurationChangeAction>();
            this.ConfigurationProfileParamters = new HashSet<ConfigurationProfileParamter>();
            this.DefinedTables = new HashSet<DefinedTable>();
            this.ParamterListValues = new HashSet<ParamterListValue>();
        }
    
        /// <summary>
        /// The key is RefrenceId; ParamterID further down is a separate nullable value.
        /// </summary>
        public int RefrenceId { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public Nullable<bool> Required { get; set; }
        /// <summary>
        /// Type and Properites are free strings; nothing in this class checks them.
        /// </summary>
        public string Type { get; set; }
        public string Properites { get; set; }
        public Nullable<bool> isMulti { get; set; }
        /// <summary>
        /// An int here, while ParamtersUITab keeps its DisplayOrder as a string, so the two sort
        /// differently.
        /// </summary>
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<bool> isTerminalSpecific { get; set; }
        public Nullable<int> ParamtersUITabId { get; set; }
        public Nullable<int> ParamterID { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<AuditActionLog_AuditConfigurationChangeAction> AuditActionLog_AuditConfigurationChangeAction { get; set; }
        public virtual ICollection<ConfigurationProfileParamter> ConfigurationProfileParamters { get; set; }
        public virtual ICollection<DefinedTable> DefinedTables { get; set; }
        public virtual ICollection<ParamterListValue> ParamterListValues { get; set; }
        public virtual ParamtersUITab ParamtersUITab { get; set; }
    }
}
