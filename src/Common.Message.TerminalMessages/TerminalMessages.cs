/*
 * Contracts for building configuration profiles, for deploying, saving, searching and fetching
 * terminals, and for managing terminal inventory, plus plain models for configuration parameters.
 * Request classes derive from TransformRequestBase or SearchRequestBase and response classes from
 * TransformResponseBase, all under DataContract so only [DataMember] properties are serialized.
 * The parameter models share the empty ParamtersBaseModel and carry no DataContract attribute, so
 * DataContractSerializer treats them as plain types and includes every public read/write property.
 * Deploy and save requests overlap heavily, with deploy adding inventory, contact and notification
 * fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;
using SOLRANEX.Utilities;
using Framework.Definitions.Transform;
using Common.DbPropertyLayer;

namespace Common.Message.TerminalMessages
{
    [DataContract]
    public  class BuildConfigurationProfileRes : TransformResponseBase
    {
        [DataMember]
        public List<ConfTabModel> TabParameterList { get; set; }

        [DataMember]
        public int ConfigurationProfileId { get; set; }   
        

    }
    /// <summary>
    /// Holds a parameter as a table split into three flat lists (column definitions, row IDs and
    /// cells), with each cell naming its own RowID and ColID rather than being nested under a row;
    /// as a plain type its properties serialize under their exact names, so keep the spelling as it
    /// stands.
    /// </summary>
    public class DefinedTableModel : ParamtersBaseModel
    {
        public int paramterId { get; set; }
        public int paramterRefrenceId { get; set; }       
        public string paramterName { get; set; }

        public string paramterDescription { get; set; }
        public string paramterLabel { get; set; }        
        public List<Coloumns> colList { get; set; }
        public List<int> RowList { get; set; }

        public List<DefinedTableCell> CellList { get; set; }

    }
    /// <summary>
    /// Value is a string for every cell; there is no per-cell type.
    /// </summary>
    public class DefinedTableCell
    {
        public int RowID { get; set; }
        public int ColID { get; set; }
        public string Value { get; set; }
    }
    /// <summary>
    /// Each instance describes a single column despite the plural name; the collection is
    /// DefinedTableModel.colList.
    /// </summary>
    public class Coloumns
    {
        public int ColID { get; set; }
        public string ColLabel { get; set; }        
        public string ColName { get; set; }

    }
    /// <summary>
    /// Carries every SaveTerminalReq member plus UserId, InventoryId, contact details (FullName,
    /// Email, Phone), NotificationMethod, RegisterUserByMobile, TerminalEmail and
    /// AcquirerTerminalId; the two classes share no base, so a change to a shared member must be
    /// made in both.
    /// </summary>
    [DataContract]
    public class DeployTerminalReq : TransformRequestBase
    {
        [DataMember]
        public int UserId { get; set; }        
        /// <summary>
        /// AllowedMerchants and MerchantsBranch are string arrays, so these identifiers are sent as
        /// text, whereas PrimaryMerchantRefId is an int.
        /// </summary>
        [DataMember]
        public string[] AllowedMerchants { get; set; }
        [DataMember]
        public string[] MerchantsBranch { get; set; }        

        [DataMember]
        public Terminal Terminal { get; set; }
        [DataMember]
        public int PrimaryMerchantRefId { get; set; }                  
        [DataMember]
        public int InventoryId { get; set; }
        [DataMember]
        public VposTerminalConfig vposTerminalConfig { get; set; }
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Phone { get; set; }
        /// <summary>
        /// NotificationMethod is a nullable int, so a caller can send none; RegisterUserByMobile is
        /// a plain bool and arrives as false when unset.
        /// </summary>
        [DataMember]
        public int? NotificationMethod { get; set; }
        [DataMember]
        public bool RegisterUserByMobile { get; set; }
        [DataMember]
        public mVisaAccount TerminalmVisaAccount { get; set; }
        [DataMember]
        public string TerminalEmail { get; set; }
        [DataMember]
        public string AcquirerTerminalId { get; set; }
    }
    [DataContract]
    public class DeployTerminalRes : TransformResponseBase
    {
        [DataMember]
        public int NodeId { get; set; }
        [DataMember]
        public string ConfigurationContent { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string TerminalUserName { get; set; }
        [DataMember]
        public string MerchantIdTahweel { get; set; }
        /// <summary>
        /// PrimaryMerchantId is a decimal, while the request's PrimaryMerchantRefId is an int; the
        /// response does not reuse the request's type.
        /// </summary>
        [DataMember]
        public decimal PrimaryMerchantId { get; set; }
        [DataMember]
        public string PrimaryMerchantName { get; set; }
        [DataMember]
        public string HostName { get; set; }
        [DataMember]
        public string MVisaMerchantAccountId { get; set; }
        [DataMember]
        public string MVisaAccountId { get; set; }
    }
    /// <summary>
    /// Groups terminal files under categories: each FileCategoryModel holds a FileList of
    /// TerminalFileModel entries, giving a two-level list.
    /// </summary>
    public class FileCatFileCategoryList : ParamtersBaseModel
    {
        public List<FileCategoryModel> CategoryList { get; set; }

    }
    public class FileCategoryModel
    {
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public List<TerminalFileModel> FileList { get; set; }
    }
    public class TerminalFileModel
    {
        /// <summary>
        /// Each file entry carries paramterId and paramterRefrenceId alongside FileId, the same
        /// pair of IDs that DefinedTableModel carries.
        /// </summary>
        public int paramterId { get; set; }
        public int paramterRefrenceId { get; set; }

        public int FileId { get; set; }
        public string FileName { get; set; }
    }

    /// <summary>
    /// IsMultiSelect and each item's Selected flag are independent properties; the model holds them
    /// side by side without relating them.
    /// </summary>
    public class MultiSelectModel : ParamtersBaseModel
    {
        public int RefrenceId { get; set; }
        public List<MultiSelectItem> Items { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public bool IsMultiSelect { get; set; }
    }

    /// <summary>
    /// Adds a Selected flag to Lookup; the remaining members come from that base.
    /// </summary>
    public class MultiSelectItem : Lookup
    {
        public bool Selected { get; set; }

    }

    /// <summary>
    /// Empty base that DefinedTableModel, FileCatFileCategoryList and MultiSelectModel derive from
    /// in this file, so one reference typed as ParamtersBaseModel can hold any of them.
    /// </summary>
    public class ParamtersBaseModel
    {

    }

    [DataContract]
    public class SaveTerminalReq : TransformRequestBase
    {
        [DataMember]
        public Terminal Terminal { get; set; }
        [DataMember]
        public int PrimaryMerchantRefId { get; set; }        
        [DataMember]
        public string[] AllowedMerchants { get; set; }
        [DataMember]
        public string[] MerchantsBranch { get; set; }
        [DataMember]
        public mVisaAccount TerminalmVisaAccount { get; set; }
        [DataMember]
        public VposTerminalConfig vposTerminalConfig { get; set; }
    }

    [DataContract]
    public class SaveTerminalRes : TransformResponseBase
    {
        [DataMember]
        public int NodeId { get; set; }
        [DataMember]
        public string MerchantIdTahweel { get; set; }
    }

    /// <summary>
    /// Every filter except TerminalSerial, AcquirerId and TerminalName is Nullable, so each can be
    /// left out; the three string filters can be left out as null.
    /// </summary>
    [DataContract]
    public class SearchTerminalReq : SearchRequestBase
    {
        [DataMember]
        public long? BankId { get; set; }
        [DataMember]
        public Nullable<bool> IsUpdated { get; set; }
        [DataMember]
        public Nullable<int> MerchantRefId { get; set; }
        [DataMember]
        public Nullable<int> AppVersionId { get; set; }
        [DataMember]
        public string TerminalSerial { get; set; }
        [DataMember]
        public Nullable<int> NodeId { get; set; }
        /// <summary>
        /// TerminalId is a decimal while NodeId is an int, so the two identifiers have different
        /// types and ranges.
        /// </summary>
        [DataMember]
        public Nullable<decimal> TerminalId { get; set; }
        [DataMember]
        public Nullable<DateTime> LastUpdate { get; set; }
        /// <summary>
        /// CreationDateFrom and CreationDateTo are separate nullable bounds, so either end of the
        /// range can be sent alone.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> CreationDateFrom { get; set; }
        [DataMember]
        public Nullable<DateTime> CreationDateTo { get; set; }
        [DataMember]
        public string AcquirerId { get; set; }

        [DataMember]
        public Nullable<long> MerchantBranchId { get; set; }
        [DataMember]
        public Nullable<int> TerminalTypeId { get; set; }

        [DataMember]
        public Nullable<int> AggregatorId { get; set; }

        [DataMember]
        public string TerminalName { get; set; }

        [DataMember]
        public Nullable<long> BulkTerminalMasterId { get; set; }



    }

    /// <summary>
    /// Two lists, Terminals and TerminalsGrid, share one TotalCount, and nothing in the type ties
    /// that count to the length of either list.
    /// </summary>
    [DataContract]
    public class SearchTerminalRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchTerminal> Terminals { get; set; }
        [DataMember]
        public List<SearchTerminalGrid> TerminalsGrid { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// FileContent carries the bulk file as a single string, and BankId is a plain long that
    /// arrives as 0 when unset.
    /// </summary>
    [DataContract]
    public class SaveBulkInventoryTerminalReq : TransformRequestBase
    {
        [DataMember]
        public string FileContent{ get; set; }
        [DataMember]
        public long BankId { get; set; }
    }

    [DataContract]
    public class SaveBulkInventoryTerminalRes : TransformResponseBase
    {

    }

    [DataContract]
    public class SearchInventoryTerminalHistoryRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchInventoryTerminalHistory> InventoryTerminalHistory { get; set; }      
        [DataMember]
        public int TotalCount { get; set; }
    }


    [DataContract]
    public class SearchInventoryTerminalHistoryReq : SearchRequestBase
    {
        [DataMember]
        public int InventoryId { get; set; }
    }

    [DataContract]
    public class SaveInventoryTerminalReq : TransformRequestBase
    {
        [DataMember]
        public InventoryTerminal InventoryTerminal { get; set; }
        [DataMember]
        public int UserId { get; set; }
    }

    [DataContract]
    public class SaveInventoryTerminalRes : TransformResponseBase
    {

    }

    /// <summary>
    /// IsForDeploy and MerchantRefId are non-nullable, so omitted values arrive as false and 0.
    /// </summary>
    [DataContract]
    public class FetchAllInventoryTerminalReq : TransformRequestBase
    {
        [DataMember]
        public bool IsForDeploy { get; set; }
        [DataMember]
        public int MerchantRefId { get; set; }
    }
    [DataContract]
    public class FetchAllInventoryTerminalRes : TransformResponseBase
    {
        [DataMember]
        public List<InventoryTerminal> InventoryTerminals { get; set; }
    }

    /// <summary>
    /// TerminalNodeId and Id are both int members and either or both can be set; the class does not
    /// say which one the receiver uses.
    /// </summary>
    [DataContract]
    public class FetchInventoryTerminalReq : TransformRequestBase
    {
        [DataMember]
        public int TerminalNodeId { get; set; }        
        [DataMember]
        public int Id { get; set; }
    }

    [DataContract]
    public class FetchInventoryTerminalRes : TransformResponseBase
    {
        [DataMember]
        public InventoryTerminal InventoryTerminal { get; set; }

        [DataMember]
        public List<TerminalMerchant> TerminalMerchants { get; set; }

        [DataMember]
        public WebTerminal WebTerminal { get; set; }  

    }

    /// <summary>
    /// Besides the Terminal itself, carries resolved names such as BankName, TerminalTemplateName,
    /// TerminalStatusName and PrimaryMerchantName, and a CanBeDeleted flag.
    /// </summary>
    [DataContract]
    public class FetchTerminalRes : TransformResponseBase
    {
        [DataMember]
        public Terminal Terminal { get; set; }

        [DataMember]
        public List<TerminalMerchantDetails> TerminalMerchants { get; set; }
        [DataMember]
        public long? BankId { get; set; }

        [DataMember]
        public string BankName { get; set; }

        [DataMember]
        public string TerminalSerial { get; set; }
        [DataMember]
        public string TerminalTemplateName { get; set; }

        [DataMember]
        public string NotificationNumber { get; set; }

        [DataMember]
        public mVisaAccount TerminalmVisaAccount { get; set; }
        [DataMember]
        public string TerminalEmail { get; set; }
        [DataMember]
        public bool CanBeDeleted { get; set; }

        [DataMember]
        public string MeezaId { get; set; }
        [DataMember]
        public string AppName { get; set; }
        [DataMember]
        public string TerminalStatusName { get; set; }
        [DataMember]
        public string PrimaryMerchantName { get; set; }
        [DataMember]
        public string MerchantBranchsName { get; set; }
        [DataMember]
        public string DigiQRTerminalName { get; set; }
        [DataMember]
        public string HostName { get; set; }

        [DataMember]
        public VposTerminalConfig vposTerminalConfig { get; set; }

    }

    [DataContract]
    public class FetchTerminalReq : TransformRequestBase
    {
        [DataMember]
        public int NodeId { get; set; }
        [DataMember]
        public bool IncludeAllowedMerchants { get; set; }
        [DataMember]
        public bool IsFromDetails { get; set; }

    }

    /// <summary>
    /// AppVersionId and BankId are long here, where SearchTerminalReq uses int? and long?;
    /// IsHardware is bool?, so it has three states: true, false or not sent.
    /// </summary>
    [DataContract]
    public class FetchAllTerminalReq : TransformRequestBase
    {
        [DataMember]
        public long AppVersionId { get; set; }        
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public bool? IsHardware { get; set; }
    }

    /// <summary>
    /// Returns full Terminal objects, whereas SearchTerminalRes returns SearchTerminal rows with a
    /// TotalCount.
    /// </summary>
    [DataContract]
    public class FetchAllTerminalRes : TransformResponseBase
    {
        [DataMember]
        public List<Terminal> Terminals { get; set; }
    }
      
}
