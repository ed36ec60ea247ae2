/*
 * Request contract for looking up an order by its POID string, with the visitor's domain, an
 * optional payment method and a PrivoraCode string.
 */
using Common.Message.IntegrationMessages.Invoice;
using Framework.Definitions.DataContract;
using Framework.Definitions.ExceptionHandling;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class OrderDetailsInqReq : PayLinkRequestBase
    {
        [DataMember]
        public string POID { get; set; }
        [DataMember]
        public string VisitorDomain { get; set; }
        /// <summary>
        /// Nullable, so "no payment method given" (null) is distinct from method 0.
        /// </summary>
        [DataMember]
        public int? PaymentMethodFromLightBox { get; set; }
        [DataMember]
        public string PrivoraCode { get; set; }
    }
}
