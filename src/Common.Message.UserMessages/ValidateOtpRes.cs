/*
 * Returns the session data for a user after OTP validation. This covers the profile, role, menu,
 * merchant identity, session and audit ids, password expiry details, feature flags and currency
 * list.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class ValidateOtpRes : TransformResponseBase
    {
        [DataMember]
        public UserProfile Profile { get; set; }

        [DataMember]
        public int Status { get; set; }

        [DataMember]
        public string UserRole { get; set; }

        [DataMember]
        public List<Menu> UserMenu { get; set; }

        [DataMember]
        public string Logo { get; set; }

        /// <summary>
        /// MerchantRefID is a 32-bit int here, while some other messages use a 64-bit merchant
        /// reference.
        /// </summary>
        [DataMember]
        public int MerchantRefID { get; set; }

        /// <summary>
        /// ChildMerchantIds and ChildMerchantAggregatorIds are single strings, so any set of ids is
        /// packed into text, and this class sets no separator.
        /// </summary>
        [DataMember]
        public string ChildMerchantIds { get; set; }

        [DataMember]
        public string MerchantName { get; set; }

        [DataMember]
        public string MerchantNameAr { get; set; }

        [DataMember]
        public string SessionId { get; set; }

        [DataMember]
        public long AuditID { get; set; }

        /// <summary>
        /// PasswordChangedDate and UserPasswordExpiryDay are nullable, so either one can be absent.
        /// </summary>
        [DataMember]
        public DateTime? PasswordChangedDate { get; set; }

        [DataMember]
        public long? UserPasswordExpiryDay { get; set; }
        
        [DataMember]
        public string ChildMerchantAggregatorIds { get; set; }

        [DataMember]
        public bool IsBulkR2P { get; set; }

        /// <summary>
        /// A plain int, so an unset limit reads as 0.
        /// </summary>
        [DataMember]
        public int MaxNumberOfExportRecords { get; set; }
        [DataMember]
        public bool IsAggregator { get; set; }
        [DataMember]
        public bool IsParent { get; set; }
        [DataMember]
        public List<Currency> CurrencyList { get; set; }
        /// <summary>
        /// BankCurrency is a plain int that sits beside the full CurrencyList and defaults to 0.
        /// </summary>
        [DataMember]
        public int BankCurrency { get; set; }
    }
}
