/*
 * Plain data holder, without data-contract attributes, for one communication log entry: internal
 * and external request and response bodies, each with its log time as a string. RequestDateTime is
 * also a string, while LastUpdateDate is a nullable DateTime.
 */
using System;

namespace Common.Message.CommnuicationLogMessages
{
    public class CommunicationLogOuterFileData
    {
        public long Id { get; set; }
        public string RequestDateTime { get; set; }

        public DateTime? LastUpdateDate { get; set; }

        public string InternalReq { get; set; }

        public string InternalRes { get; set; }

        public string ExternalReq { get; set; }

        public string ExternalRes { get; set; }

        public string InternalRequestLogDateTime { get; set; }

        public string InternalResponseLogDateTime { get; set; }

        public string ExternalRequestLogDateTime { get; set; }

        public string ExternalResponseLogDateTime { get; set; }

        public int? PWMSId { get; set; }

    }
}
