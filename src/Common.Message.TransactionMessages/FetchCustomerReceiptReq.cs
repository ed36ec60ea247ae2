/*
 * Request for a customer receipt carrying several identifying fields, all strings except the
 * nullable MerchantRefId.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchCustomerReceiptReq : TransformRequestBase
    {
        [DataMember]
        public string ReceiptToken { get; set; }
        /// <summary>
        /// Sent as text here, although FetchCustomerReceiptRes returns TransactionId as Int64, so
        /// callers convert between the two.
        /// </summary>
        [DataMember]
        public string TransactionId { get; set; }

        [DataMember]
        public string ExternalReceiptNo { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Lng { get; set; }


        [DataMember]
        public string MerchantId { get; set; }

        [DataMember]
        public int? MerchantRefId { get; set; }
    }
}
