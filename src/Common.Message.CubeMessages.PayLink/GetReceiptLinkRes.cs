/*
 * Response contract that returns the receipt link as a plain string.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;
    [DataContract]
    public class GetReceiptLinkRes : PayLinkResponseBase
    {
        [DataMember]
        public string ReceiptLink { get; set; }
    }
}
