/*
 * Response listing PaymentOrderTransactionSearchModel rows, with a TotalCount that is set apart
 * from the list and need not match its Count.
 */
using Common.Message.IntegrationMessages.Invoice;
using Framework.Definitions.Transform;
using System.Collections.Generic;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    public class SearchPayLinkOrderPaymentRes : TransformResponseBase
    {
        public List<PaymentOrderTransactionSearchModel> PaymentOrderTransactionSearchList { get; set; }
        public int TotalCount { get; set; }
    }
}
