/*
 * Represents one terminal keyed by NodeId, with a decimal TerminalId and links to a software
 * template and a scheduled update window. It also holds status, bank and wallet links,
 * payment-channel flags and suspensions. Its text fields are limited by RegularExpression and
 * EmailAddress attributes. These run only when DataAnnotations validation is invoked, and the
 * RegularExpression checks treat null or empty as valid.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class Terminal
    {
        public Terminal()
        {

        }
        public virtual int NodeId { get; set; }
        public virtual decimal TerminalId { get; set; }
        public virtual int? ApplicationVersionId { get; set; }
        public virtual int? ConfigurationProfile_Id { get; set; }
        public virtual int? TerminalTemplateId { get; set; }
        public virtual bool IsUpdated { get; set; }
        public virtual DateTime? LastUpdate { get; set; }
        public virtual bool? IsUpdateNow { get; set; }
        public virtual DateTime? UpdateStartDate { get; set; }
        /// <summary>
        /// UpdateTimeFrom and UpdateTimeTo are nullable times of day; nothing here checks that From
        /// comes before To, so a window such as 22:00 to 02:00 is stored as given.
        /// </summary>
        public virtual TimeSpan? UpdateTimeFrom { get; set; }
        public virtual TimeSpan? UpdateTimeTo { get; set; }
        public virtual int Status { get; set; }
        public virtual long? WalletAccountId { get; set; }
        public virtual DateTime? DeployDate { get; set; }
        public virtual long? BankId { get; set; }
        public virtual int? TerminalTypeId { get; set; }
        /// <summary>
        /// Uses the narrow set with * in place of @, so a wildcard domain such as "*.domain"
        /// passes, but a value with a slash fails.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\*]+)$", ErrorMessage = "Special characters are not allowed.")]
       
        public virtual string WT_Domain { get; set; }
        /// <summary>
        /// Must fit the narrow pattern, so a Base64 or PEM key containing +, /, = or line breaks
        /// fails.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]

        public virtual string WT_PublicKey { get; set; }
        /// <summary>
        /// Name uses the narrow pattern, so underscores, commas and non-Latin letters fail.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string Name { get; set; }
        public virtual bool IsDeleted { get; set; }
        public virtual int? WT_HostRefId { get; set; }
        public virtual int? DigQRNodeId { get; set; }
        public virtual bool IsCard { get; set; }
        public virtual bool IsTahweel { get; set; }
        public virtual bool IsPayOnDelivery { get; set; }
        public virtual bool IsMVisa { get; set; }
        public virtual long? mVisaAccountId { get; set; }
        public virtual bool SuspendTahweel { get; set; }
        public virtual bool SuspendmVisa { get; set; }
        /// <summary>
        /// Both checks apply. The pattern allows only letters, digits, underscore, period, hyphen
        /// and @, so an address whose local part has a plus sign fails even if EmailAddress would
        /// accept it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9_.\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        [System.ComponentModel.DataAnnotations.EmailAddress]
        public virtual string TerminalEmail { get; set; }

       
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string AcquirerTerminalId { get; set; }
        /// <summary>
        /// Token also follows the narrow pattern, with the same limits as WT_PublicKey.
        /// </summary>
        [System.ComponentModel.DataAnnotations.RegularExpression("^([a-zA-Z0-9 \\.\\&\\:\\'\\-\\@]+)$", ErrorMessage = "Special characters are not allowed.")]
        public virtual string Token { get; set; }
        public virtual int? SID { get; set; }
        public virtual bool AllowRefund { get; set; }
        /// <summary>
        /// Lang and Lat are strings here, while MerchantOld holds them as doubles, so moving values
        /// between the two needs parsing.
        /// </summary>
        public virtual String Lang { get; set; }
        public virtual String Lat { get; set; }
        public virtual bool IsDefaultTerminal { get; set; }
        public virtual long? BulkTerminalMasterId { get; set; }
        public virtual bool PrivoraPay { get; set; }

        /// <summary>
        /// TerminalGroup has no pattern and accepts any text.
        /// </summary>
        public virtual string TerminalGroup { get; set; }
        public virtual bool EnableMoto { get; set; }
    }
}
