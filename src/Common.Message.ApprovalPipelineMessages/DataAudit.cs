/*
 * Describes one field change as three strings: the field's name and its old and new values as
 * text.
 */
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class DataAudit
    {
        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public string FieldOldValue { get; set; }
        [DataMember]
        public string FieldNewValue { get; set; }
    }
}
