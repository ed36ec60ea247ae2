/*
 * Describes a terminal template: its name, a configuration profile id, an optional bank and
 * terminal type, and an IsDeleted flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class TerminalTemplate
    {
        public TerminalTemplate()
        { }
        public virtual int Id { get; set; }
        /// <summary>
        /// Allows only letters, digits, spaces and . : ' - @ \ _ so "Main POS 2.1" passes and
        /// "Shop#1" fails on the #. A null name passes, because RegularExpressionAttribute does not
        /// check null.
        /// </summary>
        [RegularExpression("^([a-zA-Z0-9 \\.\\:\\'\\-\\@\\\\_\\\\]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string TemplateName { get; set; }
        public virtual int ConfigurationProfile_Id { get; set; }
        public virtual bool IsDeleted { get; set; }
        public virtual long? BankId { get; set; }
        public virtual Nullable<int> TerminalType_Id { get; set; }
    }
}
