/*
 * Defines the data-contract form of an outbound bank notification request, in which
 * SendBankNotificationReq pairs a Header with a Body. Every member of both types is an optional
 * string. Because each member sets EmitDefaultValue = false, a property left null is dropped from
 * the serialized message rather than written as an empty element. IsRequired = false lets a
 * message that lacks any of these members still deserialize.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.BankNotificationManagement
{

    [DataContract]
    public class Body
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string SrcAccount { get; set; }
        /// <summary>
        /// Amounts are strings, so no numeric parsing, formatting or range check happens here, and
        /// the text the caller sets is what gets serialized.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Amount1 { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Amount2 { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Amount3 { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string AccessKey { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string RefId { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Narration { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Data1 { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Data2 { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Data3 { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Data4 { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Data5 { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Data6 { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Data7 { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Data8 { get; set; }
    }
    /// <summary>
    /// Header and Body may each be null, and a null one is left out of the output entirely for the
    /// same EmitDefaultValue reason.
    /// </summary>
    [DataContract]
    public class SendBankNotificationReq : ExternalRequestBase
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public Header Header { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public Body Body { get; set; }
    }
}
