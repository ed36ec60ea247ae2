/*
 * Asks for the payments recorded against a pay-link order, using an int Id scoped to a merchant.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    [DataContract]
    public class SearchPayLinkOrderPaymentReq : PrivoraBillRequestBase
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public decimal MerchantId { get; set; }
    }
}
