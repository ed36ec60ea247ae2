/*
 * Request contract that names, by its long TransactionId, the transaction whose receipt link is
 * wanted.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;

    [DataContract]
    public class GetReceiptLinkReq : PayLinkRequestBase
    {
        [DataMember]
        public long TransactionId { get; set; }
    }
}
