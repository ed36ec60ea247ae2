/*
 * Holds one UI tab by name, title and order, with the parameters shown on it.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class ParamtersUITab
    {
        public ParamtersUITab()
        {
            this.Parameters = new HashSet<Parameter>();
        }
    
        public int Id { get; set; }
        public string TabName { get; set; }
        public string TabTitle { get; set; }
        /// <summary>
        /// A string, so sorting by it is by text: "10" comes before "2".
        /// </summary>
        public string DisplayOrder { get; set; }
    
        public virtual ICollection<Parameter> Parameters { get; set; }
    }
}
