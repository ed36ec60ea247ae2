/*
 * Result of saving a pay-link order: the new order's id, its URL and a MaxNumberOfPayment.
 */
using Framework.Definitions.Transform;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    public class SavePayLinkOrderRes : TransformResponseBase
    {
        /// <summary>
        /// A string here, though GetOrderDetailsResponse and SavePayLinkOrderDocumentReq carry
        /// OrderId as a long.
        /// </summary>
        public string OrderId { get; set; }
        public string OrderUrl { get; set; }
        public int MaxNumberOfPayment { get; set; }
    }
}
