/*
 * EMV chip data for an EPG authorization, with one string per card or terminal data element, such
 * as the cryptogram, the transaction counters and the terminal verification results. Every value
 * is carried exactly as given; nothing here parses or checks it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.EPG
{
    /// <summary>Part of an EPG request</summary>
    public class EMVRequest
    {
        public string ApplicationTransactionCounter { get; set; }
        public string CvmResults { get; set; }
        /// <summary>
        /// This is the only member that is not a string: any extra parameters travel in a nested
        /// object.
        /// </summary>
        public ExtraParameters ExtraParameters { get; set; }
        public string AmountOther { get; set; }
        public string IssuerApplicationData { get; set; }
        public string CardSequenceNumber { get; set; }
        public string UnpredictableNumber { get; set; }
        public string TransactionType { get; set; }
        public string ApplicationIdentifier { get; set; }
        public string TransactionDate { get; set; }
        public string TransactionSequenceCounter { get; set; }
        public string CryptogramInformationData { get; set; }
        public string TerminalCapabilities { get; set; }
        public string ApplicationInterchangeProfile { get; set; }
        /// <summary>
        /// Track 2 equivalent data, which in EMV holds the card number and expiry date in magnetic
        /// stripe layout.
        /// </summary>
        public string Track2 { get; set; }
        public string TransactionCurrencyCode { get; set; }
        public string TerminalType { get; set; }
        public string TerminalCountryCode { get; set; }
        public string InterfaceDeviceSerialNumber { get; set; }
        /// <summary>
        /// These are the terminal's check results for the transaction, passed as a string in
        /// whatever encoding the sender used.
        /// </summary>
        public string TerminalVerificationResult { get; set; }
        public string Cryptogram { get; set; }
        public string TerminalApplicationVersionNumber { get; set; }
    }
}
