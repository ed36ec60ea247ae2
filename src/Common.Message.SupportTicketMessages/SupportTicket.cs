/*
 * Messages for support tickets, built on MerchantRequest for the ticket and MerchantRequestMessage
 * for its messages. They cover saving a ticket or a message, fetching all, fetching one with name
 * strings alongside the record, and searching with many criteria. Search and single-fetch
 * responses use the SearchSupportTicket and SearchSupportTicketMessage shapes rather than the
 * stored records.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;
using Common.DbPropertyLayer;

namespace Common.Message.SupportTicketMessages
{
    [DataContract]
    public class SaveTicketMessageReq : TransformRequestBase
    {
        [DataMember]
        public MerchantRequestMessage MerchantRequestMessage { get; set; }
        /// <summary>
        /// This is a plain bool, so a sender that omits it sends false.
        /// </summary>
        [DataMember]
        public bool IsFromMerchantApp { get; set; }
    }

    [DataContract]
    public class SaveTicketMessageRes : TransformResponseBase
    {
        [DataMember]
        public long MerchantRequestMessageId { get; set; }
    }

    [DataContract]
    public class FetchAllSupportTicketReq : TransformRequestBase
    {
    }

    /// <summary>
    /// The two lists are independent members, and nothing in this type pairs each message with its
    /// request.
    /// </summary>
    [DataContract]
    public class FetchAllSupportTicketRes : TransformResponseBase
    {
        [DataMember]
        public List<MerchantRequest> MerchantRequestList { get; set; }
        [DataMember]
        public List<MerchantRequestMessage> MerchantRequestMessagesList { get; set; }
    }

    [DataContract]
    public class FetchSupportTicketReq : TransformRequestBase
    {
        /// <summary>
        /// This is an int, while SaveSupportTicketRes returns MerchantRequestId as long, so a saved
        /// key above 2,147,483,647 cannot be represented here.
        /// </summary>
        [DataMember]
        public int MerchantRequestId { get; set; }
    }

    /// <summary>
    /// Returns the ticket as a SearchSupportTicket together with four name strings, and its
    /// messages as SearchSupportTicketMessage rows.
    /// </summary>
    [DataContract]
    public class FetchSupportTicketRes : TransformResponseBase
    {
        [DataMember]
        public SearchSupportTicket MerchantRequest { get; set; }
        [DataMember]
        public string RequestName { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public string SeverityTypeName { get; set; }
        [DataMember]
        public string CreatorName { get; set; }
        [DataMember]
        public List<SearchSupportTicketMessage> MerchantRequestMessages { get; set; }
    }

    [DataContract]
    public class SaveSupportTicketReq : TransformRequestBase
    {
        [DataMember]
        public MerchantRequest MerchantRequest { get; set; }
    }

    [DataContract]
    public class SaveSupportTicketRes : TransformResponseBase
    {
        [DataMember]
        public long MerchantRequestId { get; set; }
    }

    /// <summary>
    /// Mixes value-type and nullable criteria. DateFrom, DateTo and MerchantBranchId can be left
    /// null. The int and long criteria, such as ServerityType or TerminalNodeId, default to 0 when
    /// not set, and IsAll defaults to false.
    /// </summary>
    [DataContract]
    public class SearchSupportTicketReq : SearchRequestBase
    {
        [DataMember]
        public int BankId { get; set; }
        [DataMember]
        public string TicketNumber { get; set; }
        [DataMember]
        public int ServerityType { get; set; }
        [DataMember]
        public long MerchantRefId { get; set; }
        [DataMember]
        public int OpenDurationValue { get; set; }
        [DataMember]
        public int OpenDurationType { get; set; }
        [DataMember]
        public long TerminalNodeId { get; set; }
        [DataMember]
        public int ProblemTypeId { get; set; }
        [DataMember]
        public DateTime? DateFrom { get; set; }
        [DataMember]
        public DateTime? DateTo { get; set; }
        [DataMember]
        public bool IsAll { get; set; }
        [DataMember]
        public long? MerchantBranchId { get; set; }
        [DataMember]
        public int CreatorId { get; set; }
        [DataMember]
        public string RequestFromUserType { get; set; }
    }

    [DataContract]
    public class SearchSupportTicketRes : TransformResponseBase
    {
        /// <summary>
        /// TotalCount is a separate member, and nothing in this type ties it to
        /// MerchantRequestList.Count.
        /// </summary>
        [DataMember]
        public List<SearchSupportTicket> MerchantRequestList { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }
}
