/*
 * Request data contract carrying session, audit and caller details, nullable pipeline parent, user
 * and user bank ids, and three export flags.
 */
using System;
using System.Runtime.Serialization;

namespace Framework.Definitions.Transform
{
    [DataContract]
    public class TransformRequestBase : RequestBase
    {
		[DataMember]
        public String SessionId { get; set; }
        /// <summary>
        /// AuditId is a non-nullable Int32, so when unset it serializes as 0, while the nullable
        /// ids below stay null.
        /// </summary>
        [DataMember]
        public Int32 AuditId { get; set; }
        [DataMember]
        public String AuditLogSessionId { get; set; }
        [DataMember]
        public String RequestIp { get; set; }
        [DataMember]
        public Int64? PipelineParentId { get; set; }
        [DataMember]
        public Int32? CurrentUserId { get; set; }
        [DataMember]
        public Int64? CurrentUserBankId { get; set; }
        /// <summary>
        /// The three export flags are independent booleans, so nothing here stops more than one of
        /// them from being true.
        /// </summary>
        [DataMember]
        public Boolean IsForExport { get; set; }
        [DataMember]
        public Boolean IsForPDFExport { get; set; }
        [DataMember]
        public Boolean IsForZIPExport { get; set; }

    }
}
