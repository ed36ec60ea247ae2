/*
 * Request and response contracts for paper-roll inventory: searching rolls and their history,
 * fetching one or all rolls, and saving a roll along with a history reason, a transaction type and
 * a quantity. Each Req pairs with a Res of the same stem, and none of them carries logic.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TerminalMessages
{
    [DataContract]
    public class SearchInventoryPaperRollHistoryRes : TransformResponseBase
    {
        /// <summary>
        /// Unlike the other TotalCount members in this namespace, this one is virtual, so a
        /// subclass can override it.
        /// </summary>
        [DataMember]
        public virtual int TotalCount { get; set; }

        [DataMember]
        public List<SearchInventoryPaperRollHistory> InventoryPaperRollHistoryList { get; set; }
    }

    [DataContract]
    public class SearchInventoryPaperRollHistoryReq : SearchRequestBase
    {
        [DataMember]
        public long InventoryPaperRollId { get; set; }
    }

    [DataContract]
    public class SearchInventoryPaperRollRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchInventoryPaperRoll> InventoryPaperRolls { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }

    [DataContract]
    public class SearchInventoryPaperRollReq : SearchRequestBase
    {
        /// <summary>
        /// BankId is a plain long here, so an unset value arrives as 0 rather than null.
        /// </summary>
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public string Location { get; set; }
    }

    [DataContract]
    public class SaveInventoryPaperRollRes : TransformResponseBase
    { }

    [DataContract]
    public class SaveInventoryPaperRollReq : TransformRequestBase
    {
        [DataMember]
        public InventoryItemsPaperRoll InventPaperRoll { get; set; }

        /// <summary>
        /// UserId is a long here, while the terminal and configuration messages carry UserId as an
        /// int.
        /// </summary>
        [DataMember]
        public long UserId { get; set; }

        [DataMember]
        public string HistoryReason { get; set; }

        [DataMember]
        public string TrxType { get; set; }

        /// <summary>
        /// AddedDeductedQty is a decimal, so fractional quantities keep their exact value through
        /// serialization.
        /// </summary>
        [DataMember]
        public decimal AddedDeductedQty { get; set; }
    }

    [DataContract]
    public class FetchAllInventoryPaperRollRes : TransformResponseBase
    {
        [DataMember]
        public List<InventoryItemsPaperRoll> InventoryPaperRolls { get; set; }
    }

    [DataContract]
    public class FetchAllInventoryPaperRollReq : TransformRequestBase
    { }

    [DataContract]
    public class FetchInventoryPaperRollRes : TransformResponseBase
    {
        [DataMember]
        public FetchInventoryPaperRollItem InventPaperRoll { get; set; }
    }

    public class FetchInventoryPaperRollReq : TransformRequestBase
    {
        [DataMember]
        public long InventoryId { get; set; }
    }
}
