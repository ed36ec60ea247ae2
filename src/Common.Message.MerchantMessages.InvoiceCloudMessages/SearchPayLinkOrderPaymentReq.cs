/*
 * Request for an order's payment transactions, keyed by an int Id and a decimal MerchantId.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    [DataContract]
    public class SearchPayLinkOrderPaymentReq : TransformRequestBase
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public decimal MerchantId { get; set; }
    }
}
