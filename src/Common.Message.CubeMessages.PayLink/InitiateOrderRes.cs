/*
 * Response contract for a created order, returning its id, URL, reference id and QR payload. It
 * also carries an IsFromQRLink flag with the same name as the one in InitiateOrderReq.
 */
using Framework.Definitions.DataContract;
using Common.Message.IntegrationMessages.Invoice;
using Framework.Definitions.ExceptionHandling;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class InitiateOrderRes:PayLinkResponseBase
    {
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string OrderURL { get; set; }
        [DataMember]
        public string OrderRefId { get; set; }
        [DataMember]
        public string ISOQR { get; set; }
        [DataMember]
        public bool IsFromQRLink { get; set; }
    }
}
