/*
 * A data-contract request reporting a Benefit payment error: an optional id, the payment id and
 * the error text.
 */
using System;
using System.Runtime.Serialization;
using Framework.Definitions.Transform;

namespace Common.Message.IntegrationMessages.Benefit
{
    [DataContract]
    public class BenefitErrorReq : TransformRequestBase
    {
        [DataMember]
        public Guid? Id { get; set; }
        [DataMember]
        public string PaymentId { get; set; }
        [DataMember]
        public string Error { get; set; }
    }
}
