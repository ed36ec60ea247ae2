/*
 * Response returning a list of PaymentOrderSearchModel rows, with a TotalCount that is set apart
 * from the list and need not equal its Count.
 */
using Common.Message.IntegrationMessages.Invoice;
using Framework.Definitions.Transform;
using System.Collections.Generic;

namespace Common.Message.MerchantMessages.InvoiceCloudMessages
{
    public class SearchPayLinkOrderRes : TransformResponseBase
    {
        public List<PaymentOrderSearchModel> PaymentOrderSearchList { get; set; }
        public int TotalCount { get; set; }
    }
}
