/*
 * Request and response contracts for terminal templates, configuration history, terminal files and
 * configuration profiles, marked for DataContractSerializer so that only [DataMember] properties
 * are serialized. Requests derive from TransformRequestBase, or from SearchRequestBase for the two
 * searches, and responses derive from TransformResponseBase. Each Req class pairs with a Res class
 * of the same stem. The classes hold no logic, so the only rules they keep are the shapes and
 * types of their members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.DbPropertyLayer;
using SOLRANEX.Utilities;
using Framework.Definitions.Transform;

namespace Common.Message.TerminalMessages
{
    /// <summary>
    /// With no Name or Namespace set, the contract name is the class name and its namespace comes
    /// from the CLR namespace, so renaming or moving the class changes what both ends of the
    /// exchange must agree on.
    /// </summary>
    [DataContract]
    public class FetchTerminalTemplateReq : TransformRequestBase
    {
        /// <summary>
        /// Each [DataMember] here has no Name, so the serialized element takes the property name;
        /// renaming a property breaks peers built against the old name.
        /// </summary>
        [DataMember]
        public int TemplateId { get; set; }

        [DataMember]
        public bool IncludeAssignedTerminals { get; set; }
    }

    [DataContract]
    public class FetchTerminalTemplateRes : TransformResponseBase
    {
        [DataMember]
        public TerminalTemplate Template { get; set; }
        [DataMember]
        public List<TerminalAssignedTemplate> AssignedTerminals { get; set; }
        [DataMember]
        public string TerminalTypeName { get; set; }
    }

    [DataContract]
    public class SaveTerminalTemplateReq : TransformRequestBase
    {
        [DataMember]
        public TerminalTemplate Template { get; set; }
    }

    [DataContract]
    public class SaveTerminalTemplateRes : TransformResponseBase
    { }

    [DataContract]
    public class SearchTerminalTemplateReq : SearchRequestBase
    {
        /// <summary>
        /// The three filters are nullable, so a caller can send no value; a plain long would
        /// default to 0 and could not be told apart from an explicit 0.
        /// </summary>
        [DataMember]
        public long? BankId { get; set; }
        [DataMember]
        public int? TerminalTypeId { get; set; }
        [DataMember]
        public int? AggregatorId { get; set; }
    }

    [DataContract]
    public class SearchTerminalTemplateRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchTerminalTemplate> TerminalTemplates { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }

    [DataContract]
    public class SearchConfigHistoryReq : SearchRequestBase
    {
        [DataMember]
        public int ConfigurationProfileId { get; set; }
    }

    [DataContract]
    public class SearchConfigHistoryRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchConfigHistory> ChangeActions { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }

    [DataContract]
    public class FetchTerminalFileReq : TransformRequestBase
    {
        [DataMember]
        public int FileId { get; set; }
        [DataMember]
        public int NodeId { get; set; }
        [DataMember]
        public int ConfigId { get; set; }
        [DataMember]
        public int TemplateId { get; set; }
    }

    [DataContract]
    public class FetchTerminalFileRes : TransformResponseBase
    {
        [DataMember]
        public TerminalFile File { get; set; }
    }

    /// <summary>
    /// Files is a list while the profile, node and template IDs are single values, so every file in
    /// one request shares those IDs.
    /// </summary>
    [DataContract]
    public class SaveTerminalFileReq : TransformRequestBase
    {
        [DataMember]
        public List<TerminalFile> Files { get; set; }
        [DataMember]
        public int ConfigurationProfileId { get; set; }
        [DataMember]
        public int NodeId { get; set; }
        [DataMember]
        public int TemplateId { get; set; }
        [DataMember]
        public string SessionIdentifier { get; set; }
        [DataMember]
        public string IPAddress { get; set; }       
        [DataMember]
        public int UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }

    /// <summary>
    /// Carries the same two string members, ConfigurationContent and SerialNumber, as
    /// SaveConfigurationProfileRes and DeployTerminalRes, but shares no base with them, so a change
    /// to one must be repeated in the others.
    /// </summary>
    [DataContract]
    public class SaveTerminalFileRes : TransformResponseBase
    {
        [DataMember]
        public string ConfigurationContent { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
    }

    [DataContract]
    public class SaveConfigurationProfileReq : TransformRequestBase
    {
        [DataMember]
        public string FormData { get; set; }
        [DataMember]
        public bool IsUpdateNow { get; set; }
        /// <summary>
        /// UpdateStartDate, TimeFrom and TimeTo are separate nullable DateTime values, so each can
        /// be omitted on its own; nothing in this class ties them to IsUpdateNow or to each other.
        /// </summary>
        [DataMember]
        public System.DateTime? UpdateStartDate { get; set; }
        [DataMember]
        public System.DateTime? TimeFrom { get; set; }
        [DataMember]
        public System.DateTime? TimeTo { get; set; }       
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
    public class SaveConfigurationProfileRes : TransformResponseBase
    {
        [DataMember]
        public string ConfigurationContent { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }

    }
}
