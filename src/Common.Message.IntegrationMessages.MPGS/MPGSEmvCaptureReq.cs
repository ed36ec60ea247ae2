/*
 * Builds an EMV capture request for the MPGS gateway as a tree of plain classes that Newtonsoft
 * serializes by property name. The root holds the operation name, the transaction, the source of
 * funds and the POS terminal block. Source of funds nests the provided card, and the card nests
 * the EMV tag values. Renaming a property changes its JSON key, except in the EMV class, where
 * attributes fix the keys.
 */
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.MPGS
{
    public class MPGSEmvCaptureReq : ExternalRequestBase
    {
        public string apiOperation { get; set; }
        public TransactionEmvCaptureReq transaction { get; set; }
        public SourceOfFundsEmvCaptureReq sourceOfFunds { get; set; }
        public PosTerminalEmvCaptureReq posTerminal { get; set; }
        /// <summary>
        /// Serializes with default settings, so unset properties appear as JSON nulls instead of
        /// being left out.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    
    /// <summary>
    /// Transaction block of the capture; every field is a string, so the caller formats the amount.
    /// </summary>
    public class TransactionEmvCaptureReq
    {
        public string currency { get; set; }
        /// <summary>
        /// A string, not the decimal used in the checkout order, so decimal places and format are
        /// set wholly by the caller.
        /// </summary>
        public string amount { get; set; }
        public string source { get; set; }
        public string authorizationCode { get; set; }
    }
    /// <summary>
    /// Carries EMV data as hex-tag keys; each JsonProperty names the exact key written, whatever
    /// the C# property is called.
    /// </summary>
    public class EmvRequestEmvCaptureReq
    {
        /// <summary>
        /// Every tag value is a plain string passed through as given, with no length or hex check
        /// here.
        /// </summary>
        [JsonProperty("82")]
        public string Emv82 { get; set; }
        [JsonProperty("95")]
        public string Emv95 { get; set; }
        [JsonProperty("9F02")]
        public string Emv9F02 { get; set; }
        [JsonProperty("9A")]
        public string Emv9A { get; set; }
        [JsonProperty("5F2A")]
        public string Emv5F2A { get; set; }
        [JsonProperty("9F1A")]
        public string Emv9F1A { get; set; }
        [JsonProperty("9F10")]
        public string Emv9F10 { get; set; }
        [JsonProperty("9F34")]
        public string Emv9F34 { get; set; }
        [JsonProperty("9F36")]
        public string Emv9F36 { get; set; }
        [JsonProperty("9C")]
        public string Emv9C { get; set; }
        [JsonProperty("9F26")]
        public string Emv9F26 { get; set; }
        [JsonProperty("9F27")]
        public string Emv9F27 { get; set; }
        [JsonProperty("9F37")]
        public string Emv9F37 { get; set; }
        [JsonProperty("9F33")]
        public string Emv9F33 { get; set; }
    }
    /// <summary>
    /// Card block: the number, the expiry and the nested EMV values.
    /// </summary>
    public class CardEmvCaptureReq
    {
        public string number { get; set; }
        public Expiry expiry { get; set; }
        public EmvRequestEmvCaptureReq emvRequest { get; set; }
    }
    /// <summary>
    /// Wraps the card under the provided key that the source-of-funds block expects.
    /// </summary>
    public class ProvidedEmvCaptureReq
    {
        public CardEmvCaptureReq card { get; set; }
    }

    public class SourceOfFundsEmvCaptureReq
    {
        public string type { get; set; }
        public ProvidedEmvCaptureReq provided { get; set; }
    }
    /// <summary>
    /// Terminal description sent with the capture; all flags are strings, and the nested address is
    /// serialized as its own object.
    /// </summary>
    public class PosTerminalEmvCaptureReq
    {
        public string inputCapability { get; set; }
        public string panEntryMode { get; set; }
        public string location { get; set; }
        public string lane { get; set; }
        public string attended { get; set; }
        public string serialNumber { get; set; }
        public string onlineReasonCode { get; set; }
        public string cardPresenceCapability { get; set; }
        public string authorizationMethod { get; set; }
        public Address address { get; set; }
    }
}
