/*
 * Refund response data contract returning a SuccessEnum outcome, external and network references,
 * receiver account details, a message and the external response text.
 */
using System.Runtime.Serialization;
using Framework.Definitions;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class PWMSRefundRes:ResponseBase
    {
        [DataMember]
        public string ExternalTxnId { get; set; }
        [DataMember]
        public SuccessEnum Success { get; set; }
        [DataMember]
        public string ReceiverAccountName { get; set; }
        [DataMember]
        public string ReceiverAccountNumber { get; set; }
        [DataMember]
        public string ReceiverScheme { get; set; }
        [DataMember]
        public string RefNumber { get; set; }
        [DataMember]
        public string ReceiverName { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }

        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string ExternalResponse { get; set; }
        /// <summary>
        /// Dates here are strings, so their format is whatever the producer writes, and consumers
        /// parse it themselves.
        /// </summary>
        [DataMember]
        public string ExternalResponseLogDateTime { get; set; }
        [DataMember]
        public string TxnDate { get; set; }
    }
}
