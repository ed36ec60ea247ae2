/*
 * Capture result data contract returning the outcome as a SuccessEnum together with error details,
 * auth and receipt codes, and the system, network and merchant references.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Framework.Definitions;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class CaptureTransactionBaseRes:ResponseBase
    {
        [DataMember]
        public string ExternalTxnId { get; set; }
        [DataMember]
        public SuccessEnum Success { get; set; }
        /// <summary>
        /// Errors is null until a list is assigned; with no EmitDefaultValue setting, a null list
        /// is still written as a nil element.
        /// </summary>
        [DataMember]
        public List<string> Errors { get; set; }
        [DataMember]
        public string ErrorTicket { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string AuthCode { get; set; }
        [DataMember]
        public string ReceiptNumber { get; set; }
        [DataMember]
        public string MWMessage { get; set; }
        [DataMember]
        public string MWActionCode { get; set; }
        [DataMember]
        public long SystemReference { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
    }
}
