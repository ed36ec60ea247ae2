/*
 * Holds the 3-D Secure result strings acsEci, authenticationToken, paResStatus, veResEnrolled and
 * xid, plus an authenticationRedirect with the ACS address; MPGSRes nests it under "3DSecure".
 */
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>The 3-D Secure part of an MPGS answer.</summary>
    public class MPGS3DSecureRes
    {
        public string acsEci { get; set; }
        public string authenticationToken { get; set; }
        public string paResStatus { get; set; }
        public string veResEnrolled { get; set; }
        public string xid { get; set; }
        public AuthenticationRedirect authenticationRedirect { get; set; }
    }
}
