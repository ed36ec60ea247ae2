/*
 * Cancels a payment order on the invoice cloud. The order id, order key and requested status are
 * copied from the request into an external cancel request, which is sent in the caller's request
 * language. The response is marked successful, with the remote message, only when the remote reply
 * reports success.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.PrivoraBillMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using SOLRANEX.HostsCommunicatorEngine;

namespace SOLRANEX.PrivoraBillManagement.Invoice
{
    public class CancelPaymentOrder<T, R> : Framework.Core.PrivoraBillOperationBase<T, R>
        where T : CancelPaymentOrderReq, new()
        where R : CancelPaymentOrderRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            CancelPaymentOrderExReq request = new CancelPaymentOrderExReq
            {
                OrderId = requestParameter.OrderId,
                OrderKey = requestParameter.OrderKey,
                Status = requestParameter.Status
            };
            GetLastOrderExRes response = InvoiceCloudCommunicator.Instance.SendRequest<GetLastOrderExRes>(request, InvoiceCloudCommunicatorServices.CancelPaymentOrder, this.RequestLanguage, false);
            // A remote refusal becomes a business exception carrying the remote message, so
            // Success and Message are not written on the response.
            if (!response.Success)
            {
                throw new SOLRANEXBusinessException(response.Message);
            }
            responseParameter.Success = Framework.Definitions.SuccessEnum.Yes;
            responseParameter.Message = response.Message;
        }
    }
}
