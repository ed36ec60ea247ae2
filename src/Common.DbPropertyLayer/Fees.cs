/*
 * Fee rule: Type and TypeValue select what it applies to, and it holds a percentage with
 * PercentMin and PercentMax values and a flat fee. A null BankId leaves the rule bound to no bank.
 */
using Common.Constants;
using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class Fees
    {
        public virtual long Id { get; set; }
        public virtual int Type { get; set; }
        public virtual int TypeValue { get; set; }
        public virtual decimal Percentage { get; set; }
        public virtual decimal PercentMax { get; set; }

        /// <summary>
        /// The attribute checks the value's string form against digits only, so a whole amount such
        /// as 25 passes while 2.5 fails on its decimal separator, and a negative amount fails on
        /// the minus sign.
        /// </summary>
        [RegularExpression("^([0-9]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual decimal FlatFee { get; set; }
        public virtual decimal PercentMin { get; set; }
        public virtual Nullable<long> BankId { get; set; }
        public virtual bool IsSystem { get; set; }

    }
}
