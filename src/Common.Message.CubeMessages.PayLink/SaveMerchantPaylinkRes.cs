/*
 * Response contract that returns the saved merchant's long MerchantId and int MerchantRefId.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;
    [DataContract]
    public class SaveMerchantPaylinkRes : PayLinkResponseBase
    {
        [DataMember]
        public long MerchantId { get; set; }

        [DataMember]
        public int MerchantRefId { get; set; }
    }
}
