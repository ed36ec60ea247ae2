/*
 * Request contract carrying one int app version id, a list of Terminal entities to receive it and
 * the update scheduling fields. Every property is a DataMember without an explicit Name, so
 * renaming one changes its serialized name.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.AppVersionMessages
{
    [DataContract]
    public class AssignAppVersionToTerminalsReq : TransformRequestBase
    {
        [DataMember]
        public int AppVersionId { get; set; }
        [DataMember]
        public List<Terminal> Terminals { get; set; }
        [DataMember]
        public bool IsUpdateNow { get; set; }
        [DataMember]
        public DateTime? UpdateStartDate { get; set; }
        [DataMember]
        public DateTime? UpdateTimeFrom { get; set; }
        [DataMember]
        public DateTime? UpdateTimeTo { get; set; }
    }
}
