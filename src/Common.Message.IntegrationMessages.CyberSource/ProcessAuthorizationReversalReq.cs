/*
 * Request body for an authorization reversal, combining reference, reversal, processing, order and
 * point-of-sale sections. As a CyberSourceReq, its ToString returns JSON with null sections left
 * out.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class ProcessAuthorizationReversalReq : CyberSourceReq
    {
        [DataMember(EmitDefaultValue = false)]
        public ClientReferenceInformation clientReferenceInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ReversalInformation reversalInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ProcessingInformation processingInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public OrderInformation orderInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PointOfSaleInformation pointOfSaleInformation { get; set; }
    }
}
