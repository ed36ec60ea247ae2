/*
 * Entity for a named file category; the constructor starts its TerminalFiles collection empty, so
 * files can be added right away.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class FileCategory
    {
        public FileCategory()
        {
            TerminalFiles = new HashSet<TerminalFile>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<TerminalFile> TerminalFiles { get; set; }
    }
}
