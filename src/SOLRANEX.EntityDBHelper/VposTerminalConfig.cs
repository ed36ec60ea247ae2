/*
 * Settings of one terminal, keyed by NodeId and linked to its Terminal row: language options, a
 * linked app name, on/off feature switches, and the default and available tabs.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class VposTerminalConfig
    {
        public int NodeId { get; set; }
        public string LangaugeOption { get; set; }
        public string DefaultLanguage { get; set; }
        public string LinkedAppName { get; set; }
        public bool PaylinkEnabled { get; set; }
        public bool ManualEntry { get; set; }
        public bool Force3DS { get; set; }
        public bool QREnable { get; set; }
        public bool NFCEnabled { get; set; }
        public bool VoidEnabled { get; set; }
        public bool RefundEnabled { get; set; }
        public bool VASEnabled { get; set; }
        public bool PrivoraServicesEnabled { get; set; }
        public string DefaultTab { get; set; }
        /// <summary>
        /// AvailableTabs and LangaugeOption are single strings; any format inside them is set by
        /// the code that writes them.
        /// </summary>
        public string AvailableTabs { get; set; }
        public bool IsPresent { get; set; }
    
        public virtual Terminal Terminal { get; set; }
    }
}
