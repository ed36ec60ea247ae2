/*
 * Reply to the checkout-session request: the merchant, a result string, the created session and a
 * success indicator.
 */
namespace Common.Message.IntegrationMessages.MPGS
{
    public class MPGSCheckoutSessionRes : ExternalResponseBase
    {
        public string merchant { get; set; }
        public string result { get; set; }
        public Session session { get; set; }
        public string successIndicator { get; set; }

    }
    /// <summary>
    /// Session id, update status and version as the gateway returns them.
    /// </summary>
    public class Session
    {
        public string id { get; set; }
        public string updateStatus { get; set; }
        public string version { get; set; }
    }

}
