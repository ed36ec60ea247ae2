/*
 * Entity that names and labels a column of a table parameter, with an optional link to its
 * Parameter row.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class DefinedTable
    {
        public int ID { get; set; }
        public Nullable<int> TableParamterId { get; set; }
        public Nullable<int> ColID { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
    
        public virtual Parameter Parameter { get; set; }
    }
}
