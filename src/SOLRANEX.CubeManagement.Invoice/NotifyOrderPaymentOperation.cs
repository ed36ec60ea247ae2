/*
 * Closes the generic NotifyOrderPayment operation over its concrete request and response types.
 */
using Common.Message.CubeMessages.InvoiceCloudMessages;

namespace SOLRANEX.CubeManagement.Invoice
{
    public class NotifyOrderPayment : NotifyOrderPayment<NotifyOrderPaymentReq, NotifyOrderPaymentRes>
    {

    }
}
