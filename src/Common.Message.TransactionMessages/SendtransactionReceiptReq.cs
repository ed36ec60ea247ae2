/*
 * Asks for a transaction receipt to be sent, naming the channel, transaction, recipient, external
 * receipt number and merchant.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SendtransactionReceiptReq : TransformRequestBase
    {

        [DataMember]
        public string TransactionChannel { get; set; }

        /// <summary>
        /// TransactionId is a string here, whereas DebitCreditTransactionRes returns a long.
        /// </summary>
        [DataMember]
        public string TransactionId { get; set; }

        [DataMember]
        public string EmailTo { get; set; }

        [DataMember]
        public string ExternalReceiptNo { get; set; }

        [DataMember]
        public string MerchantId { get; set; }

        [DataMember]
        public int? MerchantRefId { get; set; }

    }
}
