/*
 * The authorization payload of an EPG request: amount, currency, channel, order, credentials, card
 * fields and optional EMV chip data. Every member is a string except EMVRequest.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.EPG
{
    /// <summary>Part of an EPG request</summary>
    public class EPGAuthorization
    {
        public string Amount { get; set; }
        public string Channel { get; set; }
        public string Currency { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Customer { get; set; }
        public string TransactionHint { get; set; }
        public string OrderID { get; set; }
        public string OrderName { get; set; }
        public string CardNumber { get; set; }
        /// <summary>
        /// Expiry month and year are separate strings, so the sender determines their digit format.
        /// </summary>
        public string ExpiryMonth { get; set; }
        public string ExpiryYear { get; set; }
        public string VerifyCode { get; set; }
        public string Language { get; set; }
        /// <summary>
        /// This holds chip data for card-present payments; when absent, only the plain card fields
        /// describe the card.
        /// </summary>
        public EMVRequest EMVRequest { get; set; }
        public string AccountNumber { get; set; }
    }
}
