/*
 * Stores a document record against an existing pay link order id. ValidateRequest requires a
 * non-zero OrderId and a non-empty file name and path, and throws a business exception otherwise.
 * Execute then copies these fields, plus the optional FileDescription, into an OrderDocuments
 * entity and saves it through OrderDocumentDBHelper. Nothing is written to the response here.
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
  /// Binds the generic operation to its concrete request and response types so it can be used
  /// without type arguments.
  /// </summary>
  public class SavePayLinkOrderDocument : SavePayLinkOrderDocument<SavePayLinkOrderDocumentReq, SavePayLinkOrderDocumentRes>
  {
  }

  public class SavePayLinkOrderDocument<T, R> : PrivoraBillOperationBase<T, R>
      where T : SavePayLinkOrderDocumentReq, new() where R : SavePayLinkOrderDocumentRes, new()
  {
    protected override bool CheckSystemMode
    {
      get { return true; }
    }


    /// <summary>
    /// Validate the request object
    /// </summary>
    protected override void ValidateRequest(T requestParameter)
    {
      if (requestParameter == null)
      {
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderRequest);
      }

      if (requestParameter.OrderId == 0)
      {
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidConfirmPaymentOrderId);
      }
      // Both the name and the path are required; FileDescription is not checked and may be empty.
      if (string.IsNullOrEmpty(requestParameter.DocumentFileName) || string.IsNullOrEmpty(requestParameter.DocumentFilePath))
      {
        throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderRequest);
      }
    }

    /// <summary>
    /// To save order document
    /// </summary>
    protected override void Execute(T requestParameter, R responseParameter)
    {
      // Mapping to integration request
      OrderDocuments orderDocuments = new OrderDocuments
      {
        DocumentFileName = requestParameter.DocumentFileName,
        DocumentFilePath = requestParameter.DocumentFilePath,
        OrderId = requestParameter.OrderId,
        FileDescription = requestParameter.FileDescription
      };

      // The document is saved locally only; the invoice cloud is not contacted.
      OrderDocumentDBHelper.SaveDocument(orderDocuments);
    }
  }
}
