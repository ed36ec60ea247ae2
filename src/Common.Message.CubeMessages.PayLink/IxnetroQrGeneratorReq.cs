/*
 * QR generation request that adds a merchant name and a merchant number to the PayLink request
 * fields.
 */
#region Dependencies
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class IxnetroQrGeneratorReq : PayLinkRequestBase
    {
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public string MerchantNumber { get; set; }
    }
}
