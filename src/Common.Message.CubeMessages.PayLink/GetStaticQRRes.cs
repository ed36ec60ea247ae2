/*
 * Response contract returning a static QR payload (ISOQR) with the merchant's ids and name. Each
 * value is a string passed through as set, with no format check here. The wire key of
 * mVisaMerchantId keeps its lowercase first letter, because DataMember uses the property name as
 * written.
 */
using Framework.Definitions.DataContract;
using Framework.Definitions.DataManager;
using Common.Message.LoginManagement;
using Framework.Definitions.ExceptionHandling;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GetStaticQRRes : PayLinkResponseBase
    {
        [DataMember]
        public string ISOQR { get; set; }
        [DataMember]
        public string MerchantId { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public string TahweelMerchantId { get; set; }
        [DataMember]
        public string mVisaMerchantId { get; set; }
    }
}
