/*
 * One request shape covers lookup fetches. Entity and EntityWithSearch name the kind of lookup,
 * the remaining members carry optional context, and the response returns a flat list of Lookup
 * rows.
 */
using Common.DbPropertyLayer;
using Framework.Definitions;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.LookupMessages
{
    [DataContract]
    public class FetchLookupReq : TransformRequestBase
    {
        [DataMember]
        public LookupEntities Entity { get; set; }
        [DataMember]
        public LookupEntitiesWithSearch EntityWithSearch { get; set; }
        [DataMember]
        public long BankId { get; set; }
        /// <summary>
        /// This is nullable and typed int here, while SearchSupportTicketReq types MerchantRefId as
        /// long.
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

        /// <summary>
        /// The nullable members (MerchantRefId, InvetoryAllowed, SupportChannel and those from here
        /// on) can be left null. BankId, MerchantBranchId, CountryId, StateId and TerminalTypeId
        /// cannot, so a request that sets only Entity still sends all five as 0.
        /// </summary>
        [DataMember]
        public bool? IsSuspend { get; set; }
        [DataMember]
        public string mVisaBin { get; set; }
        [DataMember]
        public bool? IsAggregator { get; set; }
        [DataMember]
        public bool? IsPrivoraPay { get; set; }
        [DataMember]
        public int? GovernorateId { get; set; }
        [DataMember]
        public string SearchTxt { get; set; }
    }

    [DataContract]
    public class FetchLookupRes : TransformResponseBase
    {
        [DataMember]
        public List<Lookup> Lookup { get; set; }
    }
}
