/*
 * Filters a user search by name, contact and type text plus several terminal, bank, merchant and
 * status values, on top of the shared search base.
 */
using Common.Message.ReportingMessages;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class SearchUserReq : SearchRequestBase
    {
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string UserType { get; set; }

        [DataMember]
        public string RequestFromUserType { get; set; }

        /// <summary>
        /// IsOnline and UserStatusReport are plain bools, so an unset value reads as false and
        /// can't be told apart from an explicit false.
        /// </summary>
        [DataMember]
        public bool IsOnline { get; set; }

        /// <summary>
        /// TerminalNodeId, BankId and MerchantRefIdToGetTerminals are not nullable, so unset values
        /// arrive as 0.
        /// </summary>
        [DataMember]
        public int TerminalNodeId { get; set; }

        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public int MerchantRefIdToGetTerminals { get; set; }

        /// <summary>
        /// Status, IsDeleted, MerchantRefId and AggregatorId are nullable, so a caller can leave
        /// each as null.
        /// </summary>
        [DataMember]
        public int? Status { get; set; }

        [DataMember]
        public bool? IsDeleted { get; set; }

        [DataMember]
        public long? MerchantRefId { get; set; }
        [DataMember]
        public int? AggregatorId { get; set; }

        [DataMember]
        public bool UserStatusReport { get; set; }
    }
}
