/*
 * Defines contracts and view models for terminal inventory. It covers a search of inventory
 * terminals with per-state totals, a search of terminals for state updates by template, and models
 * for tabbed parameter configuration and terminal node data. The search messages derive from
 * SearchRequestBase and the Transform response base and return DbPropertyLayer rows plus counts.
 * The configuration models carry no serialization attributes, while TerminalNodesModel is a data
 * contract.
 */
using Common.DbPropertyLayer;
using System;
using System.Collections.Generic;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization;

namespace Common.Message.TerminalMessages
{
    using Framework = global::Framework;
    #region SearchInventory Messages
    [DataContract]
    public class SearchInventoryTerminalReq : SearchRequestBase
    {
        [DataMember]
        public string TerminalSerial { get; set; }

        [DataMember]
        public int? StatusID { get; set; }

        [DataMember]
        public int? TerminalTypeId { get; set; }

        [DataMember]
        public int? TerminalModelId { get; set; }

        [DataMember]
        public DateTime? StartDate { get; set; }

        [DataMember]
        public DateTime? EndDate { get; set; }

        [DataMember]
        public long? BankId { get; set; }

        [DataMember]
        public int? AggregatorId { get; set; }
    }

    [DataContract]
    public class SearchInventoryTerminalRes : Framework.Definitions.Transform.TransformResponseBase
    {

        [DataMember]
        public List<DbPropertyLayer.SearchInventoryTerminal> InventoryTerminals { get; set; }

        [DataMember]
        public int TotalCount { get; set; }

        /// <summary>
        /// The per-state totals travel beside TotalCount; whoever builds the response fills them,
        /// and nothing here keeps them consistent with it.
        /// </summary>
        [DataMember]
        public int TotalActive { get; set; }

        [DataMember]
        public int TotalInMaintainence { get; set; }

        [DataMember]
        public int TotalStock { get; set; }

        [DataMember]
        public int TotalTerminatedLost { get; set; }
    }

    #endregion

    #region Search in terminal and bank to update state
    [DataContract]
    public class SearchUpdateTerminalStateReq : SearchRequestBase
    {
        [DataMember]
        public int TerminalTemplateId { get; set; }

        /// <summary>
        /// Non-nullable, so each request carries either true or false, and an omitted value
        /// deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsUpdated { get; set; }
    }

    [DataContract]
    public class SearchUpdateTerminalStateRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public List<DbPropertyLayer.SearchUpdateTerminalState> Terminals { get; set; }

        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public int NotUpdatedCount { get; set; }

        [DataMember]
        public int UpdatedCount { get; set; }
    }
    #endregion


    public class SingleParamModel : Common.Message.TerminalMessages.ParamtersBaseModel
    {
        public DbPropertyLayer.Parameter Parameter { get; set; }
        /// <summary>
        /// Pairs the Parameter entity with its value held as a string, whatever the parameter's
        /// underlying type.
        /// </summary>
        public string ParamterValue { get; set; }
    }
    public class ConfTabModel
    {
        public DbPropertyLayer.ParamterUiTab Tab { get; set; }
        public List<ConfTabItem> ParamtersValues { get; set; }
    }
    public class ConfTabItem
    {
        public int Id { get; set; }
        /// <summary>
        /// Typed as the ParamtersBaseModel base, so a tab item can hold a SingleParamModel or any
        /// other derived model.
        /// </summary>
        public ParamtersBaseModel Item { get; set; }
    }
    [DataContract]
    public class TerminalNodesModel
    {
        [DataMember]
        public string TerminalId { get; set; }
        [DataMember]
        public int NodeId { get; set; }
        [DataMember]
        public int InventoryId { get; set; }
        [DataMember]
        public int MerchantRefId { get; set; }
        /// <summary>
        /// The configuration is carried as one opaque string; its format is not checked here.
        /// </summary>
        [DataMember]
        public string ConfigurationContent { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }
    }
}
