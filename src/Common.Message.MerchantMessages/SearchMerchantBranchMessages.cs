/*
 * Contracts for merchant branches and terminals: searching, saving, fetching one or all branches,
 * listing assigned or all terminals, and a merchant search result. Search requests extend
 * SearchRequestBase, and their responses carry a TotalCount next to the rows. The other messages
 * wrap single entities or lists from Common.DbPropertyLayer. Save sends the MerchantBranch entity
 * plus separate user contact fields, and its response returns the branch id with a nullable
 * IsRegisterUser.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchMerchantBranchReq : SearchRequestBase
    {
        /// <summary>
        /// MerchantRefId is a decimal here, an int in FetchAllMerchantBranchReq, and a long in
        /// FetchMerchantBranchReq and the terminal requests, so values passed between them must fit
        /// each type.
        /// </summary>
        [DataMember()]
        public decimal MerchantRefId { get; set; }

        [DataMember()]
        public long BankId { get; set; }

        [DataMember()]
        public string Name { get; set; }

        [DataMember()]
        public string Code { get; set; }

        [DataMember()]
        public int? AggregatorId { get; set; }

         /// <summary>
         /// Nullable, so the deleted filter can be left unset, distinct from sending true or false.
         /// </summary>
         [DataMember()]
        public bool? IsDeleted { get; set; }
    }

    [DataContract]
    public class SearchMerchantBranchRes : TransformResponseBase
    {
        [DataMember()]
        public int TotalCount { get; set; }

        [DataMember()]
        public List<DoSearchMerchantBranch> MerchantBranches { get; set; }
    }

    [DataContract]
    public class SaveMerchantBranchReq : TransformRequestBase
    {
        [DataMember()]
        public MerchantBranch MerchantBranch { get; set; }

        [DataMember()]
        public string MerchantBranchFullName { get; set; }

        [DataMember()]
        public string MerchantBranchUserPhone { get; set; }

        [DataMember()]
        public string MerchantBranchUserEmail { get; set; }

         /// <summary>
         /// The notification method is a nullable int, so a caller can omit it.
         /// </summary>
         [DataMember()]
        public int? MerchantBranchNotificationMethod { get; set; }

         [DataMember()]
         public string MerchantBranchUserName { get; set; }

    }

    [DataContract]
    public class SaveMerchantBranchRes : TransformResponseBase
    {
        [DataMember()]
        public long MerchantBranchId { get; set; }

        /// <summary>
        /// Nullable, so the response can leave this flag unset as well as report true or false.
        /// </summary>
        [DataMember()]
        public bool? IsRegisterUser { get; set; }

    }

    [DataContract]
    public class FetchMerchantBranchReq : TransformRequestBase
    {
        [DataMember()]
        public long MerchantBranchId { get; set; }

        [DataMember()]
        public long MerchantRefId { get; set; }

        [DataMember()]
        public string MerchantBranchCode { get; set; }

        [DataMember()]
        public string MerchantBranchName { get; set; }

        /// <summary>
        /// An enum from Constants; DataContractSerializer writes enum values by member name, so
        /// both sides need matching members.
        /// </summary>
        [DataMember()]
        public Constants.FetchMerchantBranchType FetchType { get; set; }
    }

    [DataContract]
    public class FetchMerchantBranchRes : TransformResponseBase
    {
        /// <summary>
        /// Returns the SearchMerchantBranch type, not the MerchantBranch entity that
        /// SaveMerchantBranchReq sends.
        /// </summary>
        [DataMember()]
        public SearchMerchantBranch MerchantBranch { get; set; }
    }

    [DataContract]
    public class FetchAllMerchantBranchReq : TransformRequestBase
    {
        [DataMember()]
        public int MerchantRefId { get; set; }

        [DataMember()]
        public decimal MerchantId { get; set; }
    }

    [DataContract]
    public class FetchAllMerchantBranchRes : TransformResponseBase
    {
        [DataMember()]
        public List<MerchantBranch> MerchantBranches { get; set; }
    }

    [DataContract]
    public class FetchAssignedMerchantTerminalRes : TransformResponseBase
    {
        [DataMember()]
        public List<MerchantTerminal> MerchantTerminals { get; set; }
    }

    [DataContract]
    public class FetchAssignedMerchantTerminalReq : TransformRequestBase
    {
        [DataMember()]
        public long MerchantRefId { get; set; }

        /// <summary>
        /// A nullable enum, so the terminal type filter can be omitted, while both ids default to
        /// zero when absent.
        /// </summary>
        [DataMember()]
        public Constants.TerminalTypes? TerminalType { get; set; }

        [DataMember()]
        public long MerchantBranchId { get; set; }
    }

    [DataContract]
    public class FetchAllMerchantTerminalRes : TransformResponseBase
    {
        /// <summary>
        /// Lists TerminalMerchantHeartBeat rows, a different type from the MerchantTerminal list in
        /// the assigned-terminal response.
        /// </summary>
        [DataMember()]
        public List<TerminalMerchantHeartBeat> MerchantTerminals { get; set; }
    }

    [DataContract]
    public class FetchAllMerchantTerminalReq : TransformRequestBase
    {
        [DataMember()]
        public long MerchantRefId { get; set; }
    }

    [DataContract]
    public class SearchMerchantRes : TransformResponseBase
    {
        [DataMember()]
        public int TotalCount { get; set; }

        [DataMember()]
        public List<SearchMerchant> Merchants { get; set; }
    }
}
