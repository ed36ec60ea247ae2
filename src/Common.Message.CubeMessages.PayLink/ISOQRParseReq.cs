/*
 * Request contract that passes a raw ISOQR string and an Amount for parsing. NotificationId is
 * nullable, so callers may leave it out.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;
    [DataContract]
    public class ISOQRParseReq : PayLinkRequestBase
    {
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string ISOQR { get; set; }

        [DataMember]
        public long? NotificationId { get; set; }
    }
}
