/*
 * Response data contract that reports its outcome as a SuccessEnum, along with an error list, an
 * error ticket string, a nullable pipeline id and two approval flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Framework.Definitions.PrivoraBill
{
    [DataContract]
    public class PrivoraBillResponseBase : ResponseBase
    {
        /// <summary>
        /// An unset Success holds 0, which is SuccessEnum.Success, so a response nobody fills in
        /// reads as successful.
        /// </summary>
        [DataMember]
        public SuccessEnum Success { get; set; }

        [DataMember]
        public List<String> Errors { get; set; }

        [DataMember]
        public String ErrorTicket { get; set; }
        [DataMember]
        public Int64? PipelineId { get; set; }
        [DataMember]
        public Boolean IsSubmittedForApproval { get; set; }
        [DataMember]
        public Boolean IsLockForPipelineApproval { get; set; }
    }
}
