/*
 * Reply to code validation, carrying the user's profile, status, role, menu, logo, merchant
 * identity, session id and password-age data.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.PrivoraBill;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class ValidateOtpRes : PrivoraBillResponseBase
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
        public string Logo { get; set; } //Client Logo
        [DataMember]
        public int MerchantRefID { get; set; }
        /// <summary>
        /// ChildMerchantIds and ChildMerchantAggregatorIds are single strings, not lists, so their
        /// layout is whatever the producer writes.
        /// </summary>
        [DataMember]
        public string ChildMerchantIds { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public string SessionId { get; set; }
        /// <summary>
        /// Both password members are nullable, so an unset date or expiry arrives as null rather
        /// than a default value.
        /// </summary>
        [DataMember]
        public DateTime? PasswordChangedDate { get; set; }
        [DataMember]
        public long? UserPasswordExpiryDay { get; set; }
        [DataMember]
        public string ChildMerchantAggregatorIds { get; set; }

    }
}
