/*
 * A CyberSource capture body made of client reference, point-of-sale and order information, with
 * property names in the lower camel case of the REST body.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Message.IntegrationMessages.CyberSource
{
    /// <summary>A CyberSource REST request body</summary>
    public class CapturePaymentReq : CyberSourceReq
    {
        public ClientReferenceInformation clientReferenceInformation { get; set; }
        public PointOfSaleInformation pointOfSaleInformation { get; set; }
        public OrderInformation orderInformation { get; set; }
    }
}
