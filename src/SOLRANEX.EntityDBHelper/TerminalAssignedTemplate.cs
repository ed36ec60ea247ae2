/*
 * Links a terminal node id to a terminal template id.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TerminalAssignedTemplate
    {
        public int Id { get; set; }
        public int TerminalNodeId { get; set; }
        public int TerminalTemplateId { get; set; }
    }
}
