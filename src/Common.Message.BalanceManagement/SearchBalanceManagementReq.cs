/*
 * Carries the filters for a balance management search, added to whatever SearchRequestBase
 * supplies. Every filter except BankId is nullable, so a caller can leave it unset.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Message.BalanceManagement
{
    [DataContract]
    public class SearchBalanceManagementReq : SearchRequestBase
    {
        /// <summary>
        /// Non-nullable, so an unset BankId arrives as 0, not null.
        /// </summary>
        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public int? AuditType { get; set; }

        [DataMember]
        public long? MerchantRefId { get; set; }

        [DataMember]
        public DateTime? StartDate { get; set; }

        [DataMember]
        public DateTime? EndDate { get; set; }

        [DataMember]
        public int? MethodId { get; set; }

        [DataMember]
        public int? TransactionTypeId { get; set; }

    }
}
