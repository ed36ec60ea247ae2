/*
 * A named terminal template that always refers to one ConfigurationProfile and may refer to one
 * Bank; IsDeleted flags it without removing it.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TerminalTemplate
    {
        public int Id { get; set; }
        public string TemplateName { get; set; }
        public int ConfigurationProfile_Id { get; set; }
        public bool IsDeleted { get; set; }
        public Nullable<long> BankId { get; set; }
        public Nullable<int> TerminalType_Id { get; set; }
    
        public virtual Bank Bank { get; set; }
        public virtual ConfigurationProfile ConfigurationProfile { get; set; }
    }
}
