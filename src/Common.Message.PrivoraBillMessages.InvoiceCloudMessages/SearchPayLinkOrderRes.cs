/*
 * Returns one set of pay-link order results. TotalCount is held apart from the list, so it can
 * differ from the list's length.
 */
using Common.Message.IntegrationMessages.Invoice;
using Framework.Definitions.Generic;
using Framework.Definitions.PrivoraBill;
using System.Collections.Generic;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    public class SearchPayLinkOrderRes : PrivoraBillResponseBase
    {
        public List<PaymentOrderSearchModel> PaymentOrderSearchList { get; set; }
        public int TotalCount { get; set; }
    }
}
