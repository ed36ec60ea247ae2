/*
 * Fetches the payments recorded against one pay link order from the invoice cloud. ValidateRequest
 * requires a non-zero MerchantId and order Id, and Execute sends both in an unsigned request. When
 * the call succeeds, the returned list goes to the response and each item's FormattedAmount is
 * rebuilt from the cached currency list. TotalCount is set to the number of payments.
 */
#region

using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Exceptions.PrivoraBillExceptions;
using Common.Message.IntegrationMessages.Invoice;
using Common.Message.IntegrationMessages.Line;
using Common.Message.RechargeServiceRequest;
using Common.Message.RechargeServiceResponse;
using Common.Message.PrivoraBillMessages.InvoiceCloudMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using Framework.Manager.Invoice;
using SOLRANEX.DBHelper;
using SOLRANEX.HostsCommunicatorEngine;
using SOLRANEX.SysPrefrenceManagement;

#endregion

namespace SOLRANEX.PrivoraBillManagement.Invoice
{
  /// <summary>
  /// Binds the generic payment search to its concrete request and response types.
  /// </summary>
  public class SearchPayLinkOrderPayment : SearchPayLinkOrderPayment<SearchPayLinkOrderPaymentReq, SearchPayLinkOrderPaymentRes>
  {
  }

  public class SearchPayLinkOrderPayment<T, R> : PrivoraBillOperationBase<T, R>
      where T : SearchPayLinkOrderPaymentReq, new() where R : SearchPayLinkOrderPaymentRes, new()
  {
    /// <summary>
    /// Validate the request object
    /// </summary>
    protected override void ValidateRequest(T requestParameter)
    {
      if (requestParameter == null)
      {
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderRequest);
      }

      if (requestParameter.MerchantId == 0)
      {
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderMerchantId);
      }
      if (requestParameter.Id == 0)
      {
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidFetchOrderDetailsPoid);
      }
    }

    /// <summary>
    /// To search the payments of a pay link order
    /// </summary>
    protected override void Execute(T requestParameter, R responseParameter)
    {
      // Mapping to integration request
      OrderPaymentsSearchExReq request = new OrderPaymentsSearchExReq
      {
        Id = requestParameter.Id,
        MerchantId = requestParameter.MerchantId
      };


      // Unlike the order search, the merchant is not looked up locally before the call.
      OrderPaymentsSearchExRes orderPaymentsListRes = InvoiceCloudCommunicator.Instance.SendRequest<OrderPaymentsSearchExRes>(
        request, InvoiceCloudCommunicatorServices.OrderPaymentsSearch, CUBELang.AR, false);

      if (!orderPaymentsListRes.Success)
      {
        throw new SOLRANEXBusinessException(orderPaymentsListRes.Message);
      }

      // The response holds the same list instance that is formatted below, so changes to the items
      // show up in the response.
      responseParameter.PaymentOrderTransactionSearchList = orderPaymentsListRes.OrderPaymentsList;
      // TotalCount stays 0 when the list is null or empty.
      responseParameter.TotalCount = 0;

      if (orderPaymentsListRes.OrderPaymentsList != null)
      {
        if (orderPaymentsListRes.OrderPaymentsList.Any())
        {
          // Format OrderPaymentsList real amount based on currency code
          foreach (PaymentOrderTransactionSearchModel item in responseParameter.PaymentOrderTransactionSearchList)
          {
              // The cached currency list is searched once for each payment.
              Currency currency = CacheManager.Instance.CurrencyList
               .Where(x => x.Id == item.CurrencyId).FirstOrDefault();
            // Items with no CurrencyId, an unknown currency or a blank description keep the
            // FormattedAmount they arrived with.
            if (item.CurrencyId != null && currency != null)
            {
              if (!string.IsNullOrWhiteSpace(currency.Describtion))
              {
                // The description comes first, then a space, then the amount's default text, so a
                // currency described as USD with amount 150.5 gives "USD 150.5".
                item.FormattedAmount = string.Format("{0} {1}", currency.Describtion,
                  item.Amount);
              }
            }
          }
            responseParameter.TotalCount = orderPaymentsListRes.OrderPaymentsList.Count;

      }
      }

      // This line runs only after a successful call, whether or not any payments came back.
      responseParameter.Success = SuccessEnum.Success;
    }
  }
}
