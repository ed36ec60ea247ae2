/*
 * Defines the contracts for SIM card inventory: a search, a save, a fetch of every card and a
 * fetch of one card by inventory id. Requests and responses travel over the Transform bases,
 * except the search request, which inherits from SearchRequestBase. The payloads are
 * DbPropertyLayer entities.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TerminalMessages.InventorySimCard
{
    using Framework = global::Framework;
    #region SearchSimCard
    [DataContract]
    public class SearchInventorySimCardRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public List<DbPropertyLayer.SearchInventorySimCard> InventorySimCards { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }

    [DataContract]
    public class SearchInventorySimCardReq : SearchRequestBase
    {
        /// <summary>
        /// BankId is a non-nullable long, so every search carries one bank value, which is 0 when
        /// omitted; AggregatorId is nullable and may be left unset.
        /// </summary>
        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }

        [DataMember]
        public int? AggregatorId { get; set; }
    }
    #endregion

    #region SaveSimCard

    [DataContract]
    public class SaveInventorySimCardReq : Framework.Definitions.Transform.TransformRequestBase
    {
        /// <summary>
        /// Save takes the full InventorySimCard entity, while the single fetch returns a
        /// FetchInventorySimCardItem, so a fetched card is not the type that save expects.
        /// </summary>
        [DataMember]
        public DbPropertyLayer.InventorySimCard InventSimCard { get; set; }
    }
    [DataContract]
    public class SaveInventorySimCardRes : Framework.Definitions.Transform.TransformResponseBase
    {
    }
    #endregion

    #region  FetchAllSimCard
    [DataContract]
    public class FetchAllInventorySimCardRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public List<DbPropertyLayer.InventorySimCard> InventorySimCards { get; set; }
    }

    [DataContract]
    public class FetchAllInventorySimCardReq : Framework.Definitions.Transform.TransformRequestBase
    {
    }
    #endregion


    #region  FetchSimCard

    [DataContract]
    public class FetchInventorySimCardRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public DbPropertyLayer.FetchInventorySimCardItem InventSimCard { get; set; }
    }

    public class FetchInventorySimCardReq : Framework.Definitions.Transform.TransformRequestBase
    {
        [DataMember]
        public int InventoryId { get; set; }
    }
    #endregion
}
