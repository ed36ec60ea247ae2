/*
 * Closes the generic CancelPaymentOrder base over CancelPaymentOrderReq and CancelPaymentOrderRes
 * and adds no members of its own.
 */
using Common.Message.PrivoraBillMessages.InvoiceCloudMessages;
using Framework.Core;

namespace SOLRANEX.PrivoraBillManagement.Invoice
{
    public class CancelPaymentOrder : CancelPaymentOrder<CancelPaymentOrderReq, CancelPaymentOrderRes>
    {
    }
}
