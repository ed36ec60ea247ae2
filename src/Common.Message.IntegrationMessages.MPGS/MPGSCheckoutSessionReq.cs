/*
 * Body for opening a checkout session on the MPGS gateway. There are no JSON attributes, so the
 * lowercase property names are sent as the JSON keys and must keep the gateway's spelling.
 */
namespace Common.Message.IntegrationMessages.MPGS
{
    public class MPGSCheckoutSessionReq : ExternalRequestBase
    {
        public string apiOperation { get; set; }
        public CheckoutSessionOrder order { get; set; }
        public Interaction interaction { get; set; }
        public Transaction transaction { get; set; }
    }
    /// <summary>
    /// Order block of the checkout session: id, currency code, decimal amount and reference.
    /// </summary>
    public class CheckoutSessionOrder
    {
        public string id { get; set; }
        public string currency { get; set; }
        public decimal amount { get; set; }
        public string reference { get; set; }
    }

    /// <summary>
    /// Tells the gateway which operation the session is for and where to send the browser back
    /// afterwards.
    /// </summary>
    public class Interaction
    {
        public string operation { get; set; }
        public string returnUrl { get; set; }
    }
    

}
