/*
 * Returns a list of payment transactions with a separate TotalCount, which need not equal the
 * list's own Count.
 */
using Common.Message.IntegrationMessages.Invoice;
using Framework.Definitions.PrivoraBill;
using System.Collections.Generic;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    public class SearchPayLinkOrderPaymentRes : PrivoraBillResponseBase
    {

        public List<PaymentOrderTransactionSearchModel> PaymentOrderTransactionSearchList { get; set; }
        public int TotalCount { get; set; }

    }
}
