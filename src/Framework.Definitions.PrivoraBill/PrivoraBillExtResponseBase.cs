/*
 * Response data contract with a boolean success flag, a message and a nullable pipeline id that
 * stays null unless assigned.
 */
using System;
using System.Runtime.Serialization;

namespace Framework.Definitions.PrivoraBill
{
    [DataContract]
    public class PrivoraBillExtResponseBase:ResponseBase
    {
        [DataMember]
        public Boolean Success { get; set; }

        [DataMember]
        public String Message { get; set; }
        [DataMember]
        public Int64? PipelineId { get; set; }

    }
}
