/*
 * Asks for one lookup list, chosen by Entity, with optional filters by bank, merchant, branch,
 * country and state, terminal type, inventory flag, support channel and language.
 */
using Framework.Definitions;
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class FetchLookupReq : PrivoraBillRequestBase
    {
        /// <summary>
        /// sp parameters
        /// </summary>        
        [DataMember]
        public LookupEntities Entity { get; set; }
        [DataMember]
        public long BankId { get; set; }
        /// <summary>
        /// MerchantRefId, InvetoryAllowed and SupportChannel are nullable, so null stays distinct
        /// from 0 or false; the long ids have no such state and read 0 when unset.
        /// </summary>
        [DataMember]
        public int? MerchantRefId { get; set; }
        [DataMember]
        public long MerchantBranchId { get; set; }
        [DataMember]
        public long CountryId { get; set; }
        [DataMember]
        public long StateId { get; set; }
        [DataMember]
        public int TerminalTypeId { get; set; }
        [DataMember]
        public bool? InvetoryAllowed { get; set; }
        [DataMember]
        public int? SupportChannel { get; set; }
        [DataMember]
        public string Language { get; set; }
    }
}
