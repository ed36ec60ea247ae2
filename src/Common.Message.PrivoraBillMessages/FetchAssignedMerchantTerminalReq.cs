/*
 * Asks for the terminals assigned to a merchant, optionally narrowed by branch and terminal type.
 */
using Common.Constants;
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class FetchAssignedMerchantTerminalReq : PrivoraBillRequestBase
    {
        /// <summary>
        /// sp parameter
        /// </summary>
        [DataMember]
        public long MerchantRefId { get; set; }
        /// <summary>
        /// Nullable, so null means no type was given, which stays distinct from every TerminalTypes
        /// value.
        /// </summary>
        [DataMember]
        public TerminalTypes? TerminalType { get; set; }
        [DataMember]
        public long MerchantBranchId { get; set; }
    }
}
