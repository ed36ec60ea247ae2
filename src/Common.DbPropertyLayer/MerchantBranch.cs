/*
 * Holds a merchant branch with whitelisted text fields, insertion and update timestamps, a
 * soft-delete flag with its date, and an optional StateCityId.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class MerchantBranch
    {

        public virtual Int64 Id { get; set; }

        /// <summary>
        /// The whole value must be one or more letters, digits, spaces or . &amp; : ' - @; "Main
        /// St. 5" passes, "Shop #2" fails on '#', and a null or empty value passes.
        /// </summary>
        [RegularExpression(@"^([a-zA-Z0-9 \.\&\:\'\-\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string Code { get; set; }

        [RegularExpression(@"^([a-zA-Z0-9 \.\&\:\'\-\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string Name { get; set; }

        [RegularExpression(@"^([a-zA-Z0-9 \.\&\:\'\-\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string Address { get; set; }

        public virtual DateTime InsertionDate { get; set; }
        public virtual DateTime? UpdateDate { get; set; }

        public virtual Int32 MerchantRefId { get; set; } //Merchant
        public virtual bool IsDeleted { get; set; }
        /// <summary>
        /// Null is kept distinct from false.
        /// </summary>
        public virtual bool? CanRefund { get; set; }

        public virtual DateTime? DeletionDate { get; set; }
        public virtual Int64? StateCityId { get; set; }
    }
}
