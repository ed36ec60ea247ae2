/*
 * Returns details of one payment order for a merchant terminal. ValidateRequest rejects null
 * requests and zero merchant or terminal ids. Execute checks the merchant, the terminal, their
 * pairing and the bank configuration, then queries the invoice cloud by POID, including expired
 * orders. Orders whose merchant differs from the request's are refused. Order, payer, amount and
 * notification fields, the English currency name, a payment page address and any stored document
 * are copied onto the response. Compared with FetchOrderDetailsService, it returns no order key,
 * paid flag, merchant or terminal details, logo or address.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.PrivoraBillMessages.InvoiceCloudMessages;
using Common.Message.IntegrationMessages.Invoice;
using Framework.Manager;
using SOLRANEX.DBHelper;
using Framework.Cache;
using SOLRANEX.HostsCommunicatorEngine;

namespace SOLRANEX.PrivoraBillManagement.Invoice
{
    public class GetOrderDetailsService : GetOrderDetailsService<GetOrderDetailsRequest, GetOrderDetailsResponse>
    {
    }

    public class GetOrderDetailsService<T, R> : Framework.Core.PrivoraBillOperationBase<T, R>
        where T : GetOrderDetailsRequest, new()
        where R : GetOrderDetailsResponse, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {
            if (requestParameter == null)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidFetchOrderDetailsPoid);
            if (requestParameter.MerchantId == decimal.Zero)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderMerchantId);
            if (requestParameter.TerminalId == 0)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderTerminalId);

        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            var merchant = MerchantDBHelper.GetMerchantByMerchantId(requestParameter.MerchantId);
            if (merchant == null)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderMerchantId);

            var terminal = TerminalDBHelper.GetTerminalByTerminalId(requestParameter.TerminalId);
            if (terminal == null)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderTerminalId);

            // The pairing keyed by the terminal's NodeId and the merchant's MerchantRefId must
            // exist. A real terminal without an entry for this merchant fails with the terminal
            // error.
            var terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(terminal.NodeId, merchant.MerchantRefId);
            if (terminalMerchant == null)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderTerminalId);

            // A null BankId becomes 0 through GetValueOrDefault before the cache lookup.
            var bankconfiguration = CacheManager.Instance.GetBankConfiguration(merchant.BankId.GetValueOrDefault());
            if (bankconfiguration == null)
                throw new SOLRANEXBusinessException(MwServerConstants.BankConfigurationMissing);

            // The order id travels as POID here, not as OrderId as in FetchOrderDetailsService.
            OrderDetailsInqExternalReq request = new OrderDetailsInqExternalReq 
            { 
                POID = requestParameter.Id, 
                IncludeExpired = true 
            };
            OrderDetailsInqExternalRes invoiceResponse = InvoiceCloudCommunicator.Instance.SendRequest<OrderDetailsInqExternalRes>(request,
                                                                                    InvoiceCloudCommunicatorServices.OrderDetailsInq, 
                                                                                    Common.Constants.CUBELang.EN, 
                                                                                    false);
            // A null reply means no answer and raises a system exception. Success false raises a
            // business exception with the remote message.
            if (invoiceResponse == null)
                throw new SOLRANEXSystemException(MwServerConstants.ServerConnectionError);
            if (!invoiceResponse.Success)
                throw new SOLRANEXBusinessException(invoiceResponse.Message);
            // With MerchantId 1001 requested and an order whose MerchantId converts to 2002, the
            // call fails with the POID error. This keeps one merchant from reading another's order
            // through this path.
            if (System.Convert.ToDecimal(invoiceResponse.MerchantId) != requestParameter.MerchantId)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidFetchOrderDetailsPoid);

            // The cached currency list must hold an entry whose Id equals the reply's Currency
            // code. That entry's description becomes CurrencyName.
            var currencyEN = CacheManager.Instance.CurrencyList.Find(x => x.Id == invoiceResponse.Currency)
                                                               .Describtion;

            responseParameter.OrderId = invoiceResponse.Id;
            responseParameter.CallBackUrl = invoiceResponse.CallBackURL;
            responseParameter.Currency = invoiceResponse.Currency;
            // MobileNumber is filled from NotificationValue, the same value that is copied to
            // NotificationValue below.
            responseParameter.MobileNumber = invoiceResponse.NotificationValue;
            responseParameter.PayerAddress = invoiceResponse.PayerAddress;
            responseParameter.ExpiryDateTime = invoiceResponse.ExpiryDateTime;
            responseParameter.PreferredDate = invoiceResponse.PreferredDate;
            responseParameter.MaxNumberOfPayment = invoiceResponse.MaxNumberOfPayment;
            responseParameter.NumberOfPayment = invoiceResponse.NumberOfPayment;
            responseParameter.FirstlyOpened = invoiceResponse.OpenedOn;
            responseParameter.InsertionDate = invoiceResponse.InsertionDate;
            responseParameter.Amount = invoiceResponse.Amount;
            responseParameter.OrderStatus = invoiceResponse.OrderStatus;
            responseParameter.PayerName = invoiceResponse.PayerName;
            responseParameter.BillerRefNumber = invoiceResponse.BillerRefNumber;
            responseParameter.CurrencyName = currencyEN;
            responseParameter.NotificationId = invoiceResponse.NotificationMethod;
            responseParameter.NotificationValue = invoiceResponse.NotificationValue;
            responseParameter.Description = invoiceResponse.Description;
            responseParameter.Notes = invoiceResponse.Notes;

            // Outside production the address also carries MID and TID. With Id 55, MerchantId 10
            // and TerminalId 7 it reads <LightboxURL>/?POID=55&MID=10&TID=7, and in production
            // just <LightboxURL>/?POID=55.
            if (Common.Constants.Resources.SOLRANEX_App_GlobalResources.EnvironmentName == EnvironmentName.Prod.ToString())
                responseParameter.OrderUrl = string.Format("{0}/?POID={1}", SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.LightboxURL), requestParameter.Id);
            else
                responseParameter.OrderUrl = string.Format("{0}/?POID={1}&MID={2}&TID={3}", SysConfigurationManager.GetConfParameterValue(ConfParameterConstants.LightboxURL), requestParameter.Id, requestParameter.MerchantId, requestParameter.TerminalId);
          
            // Document fields stay unset when no document is stored for the order id.
            var orderDocs = OrderDocumentDBHelper.GetOrderDocuments(invoiceResponse.Id);
            if (orderDocs != null)
            {
                responseParameter.DownloadFilePath = orderDocs.DocumentFilePath;
                responseParameter.FileDescription = orderDocs.FileDescription;
                responseParameter.DocumentFileName = orderDocs.DocumentFileName;
            }
            responseParameter.Success = Framework.Definitions.SuccessEnum.Yes;
        }

    }

}
