namespace Common.Message.IntegrationMessages.MPGS
{
    /// <summary>Where the cardholder's browser goes for the issuer's 3-D Secure check, and what it posts there.</summary>
    public class AuthenticationRedirectCustomized
    {
        public string acsUrl { get; set; }
        /// <summary>
        /// This class neither builds nor checks the value; it is carried as received.
        /// </summary>
        public string paReq { get; set; }
    }
}
