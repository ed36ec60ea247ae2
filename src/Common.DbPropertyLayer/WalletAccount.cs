/*
 * Wallet account row with mobile number, identification type and number, national id, a parent
 * flag and parent MSISDN, a soft-delete flag, a Tahweel merchant id and optional governorate and
 * issuance office ids.
 */
using Common.Constants;
using System;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class WalletAccount
    {
        public virtual long Id { get; set; }
        public virtual bool IsParent { get; set; }

        /// <summary>
        /// Accepts one or more digits or '+' in any position: "+123" passes, "12+3" also passes and
        /// "12-34" fails. Null or empty values are not checked by this attribute.
        /// </summary>
        [RegularExpression("^([0-9\\+]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string MobileNumber { get; set; }
        public virtual int IdentificationType { get; set; }

        /// <summary>
        /// Digits only and at least one: "00123" passes, "12A" fails.
        /// </summary>
        [RegularExpression("^([0-9]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string IdentificationNumber { get; set; }
        public virtual string NationalId { get; set; }
        public virtual string ParentMsisdn { get; set; }
        public virtual bool IsDeleted { get; set; }
        public virtual string MerchantIdTahweel { get; set; }
        public virtual Nullable<int> GovernorateId { get; set; }
        public virtual Nullable<int> IssuancePlaceOfficeId { get; set; }
    }
}
