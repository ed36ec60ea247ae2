/*
 * Carries the editable fields of an existing user keyed by UserId, with optional bank, terminal,
 * branch and notification settings.
 */
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class UpdateUserReq : TransformRequestBase
    {
        /// <summary>
        /// Both UserName and UserId are sent, and this class doesn't check that they name the same
        /// user.
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public string UserRole { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Phone { get; set; }

        /// <summary>
        /// Nullable ids can be left as null. Unlike RegisterUserReq, this class has no
        /// MerchantRefId, password or IsDeleted member.
        /// </summary>
        [DataMember]
        public Int64? BankId { get; set; }

        [DataMember]
        public Int32? TerminalNodeId { get; set; }

        [DataMember]
        public Int64? MerchantBranchId { get; set; }

        [DataMember]
        public Int32? NotificationMethod { get; set; }

        [DataMember]
        public List<int> ApprovalModuleAccessList { get; set; }
        /// <summary>
        /// Nullable, so a user can be updated without an expiration date.
        /// </summary>
        [DataMember]
        public DateTime? ExpirationDate { get; set; }
    }
}
