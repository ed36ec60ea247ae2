/*
 * Terminal messages, covering several areas. VposTerminalConfigReq and VposTerminalConfigRes have
 * identical members. A set of bulk terminal requests share the BulkTerminalMasterId key: validate,
 * save, stop saving, and search masters and their detail rows. The rest cover acquirer terminal id
 * validation, terminal type fetches, NewTerminalId, template assignment and a configuration
 * profile request. Several responses add no members, so their outcome travels only in
 * TransformResponseBase fields, and the search responses pair a row list with a separate
 * TotalCount.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TerminalMessages
{
    /// <summary>
    /// Carries the same thirteen members as VposTerminalConfigRes, each virtual so a derived type
    /// can override it. The nine bools default to false, so a request that sets only NodeId sends
    /// all nine as false, which looks the same as explicitly disabling them.
    /// </summary>
    [DataContract]
    public class VposTerminalConfigReq : TransformRequestBase
    {
        [DataMember]
        public virtual int NodeId { get; set; }
        [DataMember]
        public virtual string LangaugeOption { get; set; }
        [DataMember]
        public virtual string DefaultLanguage { get; set; }
        [DataMember]
        public virtual string LinkedAppName { get; set; }
        [DataMember]
        public virtual bool PaylinkEnabled { get; set; }
        [DataMember]
        public virtual bool ManualEntry { get; set; }
        [DataMember]
        public virtual bool Force3DS { get; set; }
        [DataMember]
        public virtual bool QREnable { get; set; }
        [DataMember]
        public virtual bool NFCEnabled { get; set; }
        [DataMember]
        public virtual bool VoidEnabled { get; set; }
        [DataMember]
        public virtual bool RefundEnabled { get; set; }
        [DataMember]
        public virtual bool VASEnabled { get; set; }
        [DataMember]
        public virtual bool PrivoraServicesEnabled { get; set; }
    }

    /// <summary>
    /// Mirrors VposTerminalConfigReq member for member, so values can be copied across by name. The
    /// three string members come back null when unset.
    /// </summary>
    [DataContract]
    public class VposTerminalConfigRes : TransformResponseBase
    {
        [DataMember]
        public virtual int NodeId { get; set; }
        [DataMember]
        public virtual string LangaugeOption { get; set; }
        [DataMember]
        public virtual string DefaultLanguage { get; set; }
        [DataMember]
        public virtual string LinkedAppName { get; set; }
        [DataMember]
        public virtual bool PaylinkEnabled { get; set; }
        [DataMember]
        public virtual bool ManualEntry { get; set; }
        [DataMember]
        public virtual bool Force3DS { get; set; }
        [DataMember]
        public virtual bool QREnable { get; set; }
        [DataMember]
        public virtual bool NFCEnabled { get; set; }
        [DataMember]
        public virtual bool VoidEnabled { get; set; }
        [DataMember]
        public virtual bool RefundEnabled { get; set; }
        [DataMember]
        public virtual bool VASEnabled { get; set; }
        [DataMember]
        public virtual bool PrivoraServicesEnabled { get; set; }
    }

    /// <summary>
    /// Id and BulkTerminalMasterId are both plain longs and are always sent, with 0 for whichever
    /// is not set.
    /// </summary>
    [DataContract]
    public class FetchBulkTerminalDetailsReq : TransformRequestBase
    {
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public long BulkTerminalMasterId { get; set; }
    }

    public class FetchBulkTerminalDetailsRes : TransformResponseBase
    {
        [DataMember]
        public List<BulkTerminalDetails> BulkTerminalDetails { get; set; }
    }

    /// <summary>
    /// Names the batch only by BulkTerminalMasterId, the same key StopSaveBulkTerminalReq carries.
    /// Neither matching response adds members.
    /// </summary>
    [DataContract]
    public class SaveBulkTerminalReq : TransformRequestBase
    {
        [DataMember]
        public long BulkTerminalMasterId { get; set; }
    }

    [DataContract]
    public class SaveBulkTerminalRes : TransformResponseBase
    {
    }

    [DataContract]
    public class SearchBulkTerminalMasterReq : SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public int? Status { get; set; }
    }

    [DataContract]
    public class SearchBulkTerminalMasterRes : TransformResponseBase
    {
        [DataMember]
        public List<BulkTerminalMasterModel> BulkTerminalMasters { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Extends BulkTerminalMaster with BankName and its own TotalCount on every row, in addition to
    /// the TotalCount on SearchBulkTerminalMasterRes. Nothing here keeps the two equal.
    /// </summary>
    public class BulkTerminalMasterModel : BulkTerminalMaster
    {
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public string BankName { get; set; }
    }

    /// <summary>
    /// Returns one BulkTerminalMaster header with BulkTerminalDetailsModel rows and a TotalCount.
    /// BulkTerminalDetailsModel also adds a TotalCount to every row.
    /// </summary>
    [DataContract]
    public class SearchBulkTerminalDetailsRes : TransformResponseBase
    {
        [DataMember]
        public BulkTerminalMaster BulkTerminalMaster { get; set; }
        [DataMember]
        public List<BulkTerminalDetailsModel> BulkTerminalDetails { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }

    public class BulkTerminalDetailsModel : BulkTerminalDetails
    {
        [DataMember]
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Status and ValidRecord are nullable and can be left out. BankId and BulkTerminalMasterId are
    /// always sent and default to 0.
    /// </summary>
    [DataContract]
    public class SearchBulkTerminalDetailsReq : SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public long BulkTerminalMasterId { get; set; }
        [DataMember]
        public string TerminalName { get; set; }
        [DataMember]
        public int? Status { get; set; }
        [DataMember]
        public bool? ValidRecord { get; set; }
    }

    [DataContract]
    public class StopSaveBulkTerminalReq : TransformRequestBase
    {
        [DataMember]
        public long BulkTerminalMasterId { get; set; }
    }

    [DataContract]
    public class StopSaveBulkTerminalRes : TransformResponseBase
    {
    }

    /// <summary>
    /// The response has no members, so the outcome is carried only by the fields of
    /// TransformResponseBase.
    /// </summary>
    [DataContract]
    public class ValidateAcquirerTerminalIdReq : TransformRequestBase
    {
        [DataMember]
        public int NodeId { get; set; }
        [DataMember]
        public string AcquirerTerminalId { get; set; }
        [DataMember]
        public long BankId { get; set; }
    }

    [DataContract]
    public class ValidateAcquirerTerminalIdRes : TransformResponseBase
    {
    }

    /// <summary>
    /// Terminals is a single string, and TerminalCount is sent as a separate int that nothing here
    /// checks against it.
    /// </summary>
    [DataContract]
    public class ValidateBulkTerminalReq : TransformRequestBase
    {
        [DataMember]
        public string Terminals { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public int TerminalCount { get; set; }
        [DataMember]
        public bool IsFromPortal { get; set; }
        /// <summary>
        /// This is nullable, unlike the long BulkTerminalMasterId in every other bulk request here,
        /// so a request may omit it.
        /// </summary>
        [DataMember]
        public long? BulkTerminalMasterId { get; set; }
    }

    [DataContract]
    public class ValidateBulkTerminalRes : TransformResponseBase
    {
        [DataMember]
        public long TicketId { get; set; }
    }

    [DataContract]
    public class FetchAllTerminalTypeRes : TransformResponseBase
    {
        [DataMember]
        public List<TerminalType> TerminalTypes { get; set; }
    }

    /// <summary>
    /// InvetoryAllowed is a bool? here and in FetchTerminalTypeReq and FetchLookupReq, so null can
    /// be sent as a third state apart from true and false.
    /// </summary>
    [DataContract]
    public class FetchAllTerminalTypeReq : TransformRequestBase
    {
        [DataMember]
        public bool? InvetoryAllowed { get; set; }
    }

    [DataContract]
    public class FetchTerminalTypeReq : TransformRequestBase
    {
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public bool? InvetoryAllowed { get; set; }
    }

    [DataContract]
    public class FetchTerminalTypeRes : TransformResponseBase
    {
        [DataMember]
        public TerminalType TerminalType { get; set; }
    }

    [DataContract]
    public class NewTerminalIdReq : TransformRequestBase
    {
    }
    [DataContract]
    public class NewTerminalIdRes : TransformResponseBase
    {
        /// <summary>
        /// This is typed decimal. Converting it to long needs an explicit cast, which drops any
        /// fractional part and throws OverflowException outside the long range.
        /// </summary>
        [DataMember]
        public decimal Maxvalue { get; set; }
    }

    /// <summary>
    /// SessionIdentifier, IPAddress, UserId and UserName travel in the request body alongside the
    /// terminal list and TemplateId.
    /// </summary>
    [DataContract]
    public class AssignTerminalsToTemplateReq : TransformRequestBase
    {
        [DataMember]
        public List<int> AssignedTerminals { get; set; }
        [DataMember]
        public int TemplateId { get; set; }
        /// <summary>
        /// This is a plain bool, while UpdateStartDate, TimeFrom and TimeTo are nullable and can be
        /// sent as null. TimeFrom and TimeTo are DateTime rather than TimeSpan, so they also carry
        /// a date part.
        /// </summary>
        [DataMember]
        public bool IsUpdateNow { get; set; }
        [DataMember]
        public DateTime? UpdateStartDate { get; set; }
        [DataMember]
        public DateTime? TimeFrom { get; set; }
        [DataMember]
        public DateTime? TimeTo { get; set; }
        [DataMember]
        public string SessionIdentifier { get; set; }
        [DataMember]
        public string IPAddress { get; set; }
        [DataMember]
        public int UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }

    [DataContract]
    public class AssignTerminalsToTemplateRes : TransformResponseBase
    {
        [DataMember]
        public List<TerminalNodesModel> UpdatedTerminals { get; set; }
    }
    
    /// <summary>
    /// ConfigProfileId is always sent and IsTerminal defaults to false. BankId is nullable, so a
    /// request can leave it out.
    /// </summary>
    [DataContract]
    public class BuildConfigurationProfileReq : TransformRequestBase
    {
        [DataMember]
        public int ConfigProfileId { get; set; }
        [DataMember]
        public bool IsTerminal { get; set; }
        [DataMember]
        public long? BankId { get; set; }
    }
}
