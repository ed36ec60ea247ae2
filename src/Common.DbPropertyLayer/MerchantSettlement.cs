/*
 * Holds settlement settings: an optional duration, the bank account's name, number, SWIFT code,
 * currency and country, and an optional account type code.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class MerchantSettlement
    {
        public virtual Int64 Id { get; set; }
        public virtual int? SettDuration { get; set; }
        /// <summary>
        /// Name and number use the same whitelist; "12-34" passes, "12/34" fails on '/', and null
        /// passes.
        /// </summary>
        [RegularExpression(@"^([a-zA-Z0-9 \.\&\:\'\-\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string SettBankAccName { get; set; }
        [RegularExpression(@"^([a-zA-Z0-9 \.\&\:\'\-\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string SettBankAccNumber { get; set; }
        public virtual string SettBankSwiftCode { get; set; }
        public virtual string SettCurrency { get; set; }
        public virtual string SettCountry { get; set; }
        public virtual int? SettlementAccountType { get; set; }

    }
}
