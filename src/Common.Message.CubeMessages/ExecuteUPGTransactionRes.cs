/*
 * Response contract for a transaction operation, returning the outcome (Success, ResCode,
 * Message), references (SystemReference, TxnId, MerchantReference) and QR data (ISOQR, Validity,
 * two QR-type flags).
 */
using Common.Message.IntegrationMessages;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract]
    public class ExecuteUPGTransactionRes : ExternalUPGResponseBase
    {
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string TxnDate { get; set; }
        /// <summary>
        /// Success is a string here, not a bool as in ExecuteUPGCardTransactionRes, so callers must
        /// compare text.
        /// </summary>
        [DataMember]
        public string Success { get; set; }
        [DataMember]
        public string ISOQR { get; set; }
        [DataMember]
        public string MName { get; set; }
        [DataMember]
        public Int32 SystemReference { get; set; }
        [DataMember]
        public bool IsTahweelQR { get; set; }
        [DataMember]
        public bool IsmVisaQR { get; set; }
        [DataMember]
        public string Validity { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public string ReceiverCountryId { get; set; }
        [DataMember]
        public string ResCode { get; set; }
        /// <summary>
        /// TxnId is a string here, while the request's TxnId is a long.
        /// </summary>
        [DataMember]
        public string TxnId { get; set; }
    }
}
