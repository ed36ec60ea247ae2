/*
 * An IsActive value and AuditDate recorded against a terminal's NodeId, with a Terminal
 * navigation.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TerminalActivationAudit
    {
        public int NodeId { get; set; }
        public bool IsActive { get; set; }
        public System.DateTime AuditDate { get; set; }
    
        public virtual Terminal Terminal { get; set; }
    }
}
