/*
 * Response contract with two lookup lists, request types and severity levels. Their names match
 * the RequestTypeId and SeverityTypeId fields of OpenSupportTicketReq, and either list can be null
 * if not set.
 */
using Framework.Definitions.DataContract;
using Framework.Definitions.DataManager;
using Common.DbPropertyLayer;
using Common.Message.UserManagement;
using Framework.Definitions.ExceptionHandling;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class OpenSupportTicketLookupsRes : PayLinkResponseBase
    {
        [DataMember]
        public List<Lookup> MerchantrequestTypesLookup { get; set; }
        [DataMember]
        public List<Lookup> ServerityListLookup { get; set; }

    }
}
