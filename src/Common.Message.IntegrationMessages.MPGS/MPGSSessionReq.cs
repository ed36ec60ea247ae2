/*
 * Request that asks the MPGS gateway for a session, with a correlation id and an authentication
 * limit.
 */
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    public class MPGSSessionReq : ExternalRequestBase
    {
        public string correlationId { get; set; }
        public SessionObj session { get; set; }
    }


    /// <summary>
    /// authenticationLimit is an int, so it is sent as 0 when the caller leaves it unset.
    /// </summary>
    public class SessionObj
    {
        public int authenticationLimit { get; set; }
    }
}
