/*
 * Carries a user's profile for DataContract serialization: identity, contact details, online and
 * deletion state, and the bank, terminal node, merchant and branch the user is scoped to. It also
 * holds password-change and expiry settings, session, token and language data, and the id of the
 * creating user. SearchUser builds on this type.
 */
using System;
using System.Runtime.Serialization;

namespace Common.DbPropertyLayer
{
    /// <summary>
    /// Because the class has DataContract, DataContractSerializer writes only members marked
    /// DataMember, so a new property needs that attribute to be serialized.
    /// </summary>
    [DataContract]
    public class UserProfile
    {
        public UserProfile() { }

        [DataMember]
        public virtual int UserId { get; set; }

        [DataMember]
        public virtual string UserName { get; set; }

        [DataMember]
        public virtual string FullName { get; set; }

        [DataMember]
        public virtual string Email { get; set; }

        [DataMember]
        public virtual string Phone { get; set; }

        [DataMember]
        public virtual DateTime? LastActivityDate { get; set; }

        [DataMember]
        public virtual bool? IsOnline { get; set; }

        /// <summary>
        /// IsDeleted is a plain bool and defaults to false, while IsOnline is nullable and starts
        /// as null.
        /// </summary>
        [DataMember]
        public virtual bool IsDeleted { get; set; }

        [DataMember]
        public virtual long? BankId { get; set; }

        [DataMember]
        public virtual int? TerminalNodeId { get; set; }

        [DataMember]
        public virtual int Status { get; set; }

        /// <summary>
        /// From UserType onward the properties are not virtual, unlike those above, so a subclass
        /// cannot override them.
        /// </summary>
        [DataMember]
        public String UserType { get; set; }

        [DataMember]
        public long? MerchantBranchId { get; set; }

        [DataMember]
        public String UserTypeDescription { get; set; }

        [DataMember]
        public int? MerchantRefId { get; set; }

        [DataMember]
        public int? NotificationMethod { get; set; }

        [DataMember]
        public bool? ForceChangePassword { get; set; }

        [DataMember]
        public DateTime? ExpirationDate { get; set; }

        [DataMember]
        public String FBToken { get; set; }

        [DataMember]
        public String CurrentSessionId { get; set; }

        [DataMember]
        public String Lang { get; set; }

        [DataMember]
        public int? CreatedByUserId { get; set; }
    }
}
