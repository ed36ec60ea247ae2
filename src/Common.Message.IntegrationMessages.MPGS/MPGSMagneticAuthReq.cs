/*
 * Builds a magnetic-stripe authorization request for the MPGS gateway, serialized by Newtonsoft
 * from lowercase property names. The root carries the operation, order, transaction, source of
 * funds and POS terminal. The card sent under sourceOfFunds.provided has the number, expiry, track
 * 2 data and a PIN block.
 */
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    public class MPGSMagneticAuthReq : ExternalRequestBase
    {
        public string apiOperation { get; set; }
        public Order order { get; set; }
        public Transaction transaction { get; set; }
        public SourceOfFundsMagneticReq sourceOfFunds { get; set; }
        public PosTerminalMagneticReq posTerminal { get; set; }
        /// <summary>
        /// Default Newtonsoft settings, so null members come out as JSON nulls.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class CardMagneticReq
    {
        public string number { get; set; }
        public string sequenceNumber { get; set; }
        public Expiry expiry { get; set; }
        public string track2 { get; set; }
    }
    public class ProvidedMagneticReq
    {
        /// <summary>
        /// Uses CardMagneticAuthReq, so the expiry is an MPGReqExpiry and the pin object is
        /// included.
        /// </summary>
        public CardMagneticAuthReq card { get; set; }
    }

    /// <summary>
    /// The card actually serialized into the request; setting pin to null sends a null pin.
    /// </summary>
    public class CardMagneticAuthReq
    {
        public string number { get; set; }
        public MPGReqExpiry expiry { get; set; }
        public string track2 { get; set; }
        public SourceOfFundsProvidedCardPin pin { get; set; }
    }

    public class SourceOfFundsMagneticReq
    {
        public string type { get; set; }
        public ProvidedMagneticReq provided { get; set; }
    }

    /// <summary>
    /// Terminal entry details for a swiped card; every field is a string passed through unchanged.
    /// </summary>
    public class PosTerminalMagneticReq
    {
        public string lane { get; set; }
        public string panEntryMode { get; set; }
        public string pinEntryCapability { get; set; }
        public string attended { get; set; }
        public string cardholderActivated { get; set; }
        public string inputCapability { get; set; }
        public string location { get; set; }
        public string onlineReasonCode { get; set; }
    }
}
