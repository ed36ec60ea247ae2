/*
 * Searches a merchant's pay link orders at the invoice cloud and returns one page of results.
 * ValidateRequest rejects a null request or a zero MerchantId. Execute then confirms the merchant
 * exists locally and forwards the filters, paging and sorting values unchanged. It maps each
 * returned order into a PaymentOrderSearchModel and marks the response successful.
 */
#region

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
  /// Binds the generic search to its concrete request and response types.
  /// </summary>
  public class SearchPayLinkOrder : SearchPayLinkOrder<SearchPayLinkOrderReq, SearchPayLinkOrderRes>
  {
  }

  /// <summary>
  /// Unlike order creation, this operation keeps the base class's CheckSystemMode setting.
  /// </summary>
  public class SearchPayLinkOrder<T, R> : PrivoraBillOperationBase<T, R>
      where T : SearchPayLinkOrderReq, new() where R : SearchPayLinkOrderRes, new()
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

    }

    /// <summary>
    /// To search pay link orders
    /// </summary>
    protected override void Execute(T requestParameter, R responseParameter)
    {
      // A merchant id that passes validation but matches no merchant fails with the same
      // invalid-merchant error.
      Merchant merchant = MerchantDBHelper.GetMerchantByMerchantId(requestParameter.MerchantId, false);
      if (merchant == null)
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderMerchantId);

      // Mapping to integration request
      OrdersSearchExReq request = new OrdersSearchExReq
      {
        MerchantId = merchant.MerchantId,
        TerminalId = requestParameter.TerminalId,
        InsertionDateFrom = requestParameter.InsertionDateTimeFrom,
        InsertionDateTo = requestParameter.InsertionDateTimeTo,
        PaymentStatus = requestParameter.PaymentStatus,
        PageSize = requestParameter.PageSize,
        CurrentPage = requestParameter.CurrentPage,
        SortCol = requestParameter.SortCol,
        SortDir = requestParameter.SortDir,
        MerchantReference = requestParameter.MerchantReference,
      };

      // The search request is sent unsigned; the TerminalId filter is passed through without being
      // checked against local terminals.
      OrdersSearchExRes OrdersListRes = InvoiceCloudCommunicator.Instance.SendRequest<OrdersSearchExRes>(
        request, InvoiceCloudCommunicatorServices.OrdersSearch, CUBELang.AR, false);

      // A failed search throws with the cloud's message, so a Success flag is set only on the
      // success path.
      if (!OrdersListRes.Success)
        throw new SOLRANEXBusinessException(OrdersListRes.Message);

      // ConvertAll is called on OrdersList directly, so a successful response must carry a list,
      // even an empty one. Each order is copied field by field with no reformatting.
      responseParameter.PaymentOrderSearchList = OrdersListRes.OrdersList.ConvertAll(x => new PaymentOrderSearchModel
      {
        Id = x.Id,
        Amount = x.Amount,
        BillerRefNumber = x.BillerRefNumber,
        DateTimeFirstlyOpened = x.DateTimeFirstlyOpened,
        InsertionDateTime = x.InsertionDateTime,
        OrderKey = x.OrderKey,
        OrderStatus = x.OrderStatus,
        OrderStatusId = x.OrderStatusId,
        FormatedAmount = x.FormatedAmount,
        PayerName = x.PayerName,
        PaymentMethod = x.PaymentMethod,
        TerminalId = x.TerminalId,
        MaxNumberOfPayment = x.MaxNumberOfPayment,
        NumberOfPayment = x.NumberOfPayment
      });

      responseParameter.Success = SuccessEnum.Success;
      // TotalCount is taken from the cloud response rather than from the number of mapped rows, so
      // it can differ from the page length.
      responseParameter.TotalCount = OrdersListRes.TotalCount;

    }
  }
}
