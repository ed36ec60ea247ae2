/*
 * Holds one value and label pair offered for a parameter.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class ParamterListValue
    {
        public int Id { get; set; }
        /// <summary>
        /// Nullable, so a value can exist without a parameter.
        /// </summary>
        public Nullable<int> ParameterId { get; set; }
        public string Value { get; set; }
        public string Label { get; set; }
    
        public virtual Parameter Parameter { get; set; }
    }
}
