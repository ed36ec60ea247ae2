/*
 * Holds the MPGS gateway's reply to a magnetic-stripe authorization, deserialized by Newtonsoft
 * from keys that match the lowercase property names. It carries the authorization response codes,
 * the order totals, the echoed terminal block, the response, the result and the transaction. Keys
 * missing from the JSON leave defaults: null for objects and strings, 0 for decimals and
 * DateTime.MinValue for dates. A date value Newtonsoft cannot parse makes deserialization throw.
 */
using Newtonsoft.Json;
using System;

namespace Common.Message.IntegrationMessages.MPGS
{
    public class MPGSMagneticAuthRes : ExternalResponseBase
    {
        public AuthorizationResponseMagneticRes authorizationResponse { get; set; }
        public string gatewayEntryPoint { get; set; }
        public string merchant { get; set; }
        public OrderMagneticRes order { get; set; }
        public PosTerminalMagneticRes posTerminal { get; set; }
        public ResponseMagneticRes response { get; set; }
        public string result { get; set; }
        public SourceOfFundsMagneticRes sourceOfFunds { get; set; }
        public DateTime timeOfRecord { get; set; }
        public TransactionMagneticRes transaction { get; set; }
        public string version { get; set; }
        /// <summary>
        /// Writes the whole reply back as JSON, which is handy for logging the raw result.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    /// <summary>
    /// Authorization host details for the transaction, all kept as strings, including responseCode.
    /// </summary>
    public class AuthorizationResponseMagneticRes
    {
        public string posData { get; set; }
        public string transactionIdentifier { get; set; }
        public string responseCode { get; set; }
        public string stan { get; set; }
    }

    /// <summary>
    /// State of the order after the call; the three totals read 0 when the gateway leaves them out.
    /// </summary>
    public class OrderMagneticRes
    {
        public decimal amount { get; set; }
        public DateTime creationTime { get; set; }
        public string currency { get; set; }
        public string id { get; set; }
        public string status { get; set; }
        public decimal totalAuthorizedAmount { get; set; }
        public decimal totalCapturedAmount { get; set; }
        public decimal totalRefundedAmount { get; set; }
    }
    /// <summary>
    /// The terminal values as the gateway returns them, in the same string form as the request's
    /// terminal block.
    /// </summary>
    public class PosTerminalMagneticRes
    {
        public string attended { get; set; }
        public string cardholderActivated { get; set; }
        public string inputCapability { get; set; }
        public string lane { get; set; }
        public string location { get; set; }
        public string panEntryMode { get; set; }
        public string pinEntryCapability { get; set; }
    }
}
