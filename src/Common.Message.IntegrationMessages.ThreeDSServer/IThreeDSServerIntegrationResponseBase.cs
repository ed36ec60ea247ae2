/*
 * Common reply fields: a SuccessEnum status, a Message string and an ErrorTicket string, all
 * serialized as data members.
 */
using System.Runtime.Serialization;
using Framework.Definitions;

namespace Common.Message.IntegrationMessages.ThreeDSServer
{
    [DataContract]
    public class ThreeDSServerIntegrationResponseBase
    {
        [DataMember]
        public SuccessEnum Success { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string ErrorTicket { get; set; }
    }
}
