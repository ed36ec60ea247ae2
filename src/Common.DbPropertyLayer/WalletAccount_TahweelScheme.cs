/*
 * Links a CubeBankId to a TahweelBankId, a scheme id and name, a SchemeClientId and a ZMKKey.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class TahweelScheme
    {
        public virtual Int64 Id { get; set; }
        public virtual Int64 CubeBankId { get; set; }
        public virtual string TahweelBankId { get; set; }
        public virtual Int32 TahweelSchemeId { get; set; }
        /// <summary>
        /// Name and key must be one or more letters, digits, spaces or . &amp; : ' - @; a null or
        /// empty value passes.
        /// </summary>
        [RegularExpression(@"^([a-zA-Z0-9 \.\&\:\'\-\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string TahweelSchemeName { get; set; }
        public virtual string SchemeClientId { get; set; }
        [RegularExpression(@"^([a-zA-Z0-9 \.\&\:\'\-\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string ZMKKey { get; set; }

    }
}
