/*
 * Defines the request to email a receipt, adding channel, transaction ID, recipient, external
 * receipt number and merchant reference to PayLinkRequestBase.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class SendReceiptToEmailReq : PayLinkRequestBase
    {
        [DataMember]
        public string TransactionChannel { get; set; }

        /// <summary>
        /// A string here, while VoidAuthTransactionReq carries TransactionId as a long.
        /// </summary>
        [DataMember]
        public string TransactionId { get; set; }

        [DataMember]
        public string EmailTo { get; set; }

        [DataMember]
        public string ExternalReceiptNo { get; set; }

        /// <summary>
        /// Nullable, so a missing reference is written as nil rather than 0.
        /// </summary>
        [DataMember]
        public int? MerchantRefId { get; set; }
    }
}
