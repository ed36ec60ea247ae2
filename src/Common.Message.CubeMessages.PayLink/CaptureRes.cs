/*
 * Response contract for a capture, returning the action and authorization codes, the receipt
 * number, and the system, network, merchant and external references of the transaction.
 */
using Common.Message.CubeMessages.PayLink;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CaptureRes : PayLinkResponseBase
    {
        [DataMember]
        public string ActionCode { get; set; }
        [DataMember]
        public string AuthCode { get; set; }
        [DataMember]
        public string ReceiptNumber { get; set; }
        /// <summary>
        /// SystemReference is a long here, matching the type CaptureReq uses for it.
        /// </summary>
        [DataMember]
        public long SystemReference { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public string ExternalTxnId { get; set; }
    }
}
