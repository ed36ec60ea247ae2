/*
 * A planned application version change for a terminal node at UpdateDate; IsExecuted is false on a
 * new object until something sets it.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TerminalApplicationsUpdate
    {
        public int Id { get; set; }
        public int NodeId { get; set; }
        public int ApplicationVersionId { get; set; }
        public System.DateTime UpdateDate { get; set; }
        public bool IsExecuted { get; set; }
    
        public virtual ApplicationVersion ApplicationVersion { get; set; }
    }
}
