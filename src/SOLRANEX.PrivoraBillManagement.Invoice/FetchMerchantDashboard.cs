/*
 * Returns invoice totals for one merchant terminal. ValidateRequest rejects a null request and
 * zero merchant or terminal ids. Execute then checks that the merchant, the terminal, their
 * pairing and the merchant's bank configuration all exist. It forwards the two ids to the invoice
 * cloud's dashboard service in English and copies the five paid and unpaid totals onto the
 * response. A failed check throws a business exception, and a missing remote reply throws a system
 * exception.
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
    /// <summary>
    /// Non-generic form that fixes the request and response types, so callers need no type
    /// arguments.
    /// </summary>
    public class FetchMerchantDashboard : FetchMerchantDashboard<FetchMerchantDashboardReq, FetchMerchantDashboardRes>
    {
    }

    public class FetchMerchantDashboard<T, R> : Framework.Core.PrivoraBillOperationBase<T, R>
        where T : FetchMerchantDashboardReq, new()
        where R : FetchMerchantDashboardRes, new()
    {


        protected override void ValidateRequest(T requestParameter)
        {
            if (requestParameter == null)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidFetchOrderDetailsPoid);
            // Only decimal.Zero is rejected here, so negative ids still reach the database
            // lookups.
            if (requestParameter.MerchantId == decimal.Zero)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderMerchantId);
            if (requestParameter.TerminalId == decimal.Zero)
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

            // The pairing is looked up by the terminal's NodeId and the merchant's MerchantRefId.
            // An existing terminal that has no entry for this merchant's MerchantRefId fails here
            // with the terminal error.
            var terminalMerchant = TerminalMerchantDBHelper.GetTerminalMerchantByNodeId(terminal.NodeId, merchant.MerchantRefId);
            if (terminalMerchant == null)
                throw new SOLRANEXBusinessException(InvoiceCloudCommunicatorErrorsConstants.InvalidInitiateOrderTerminalId);


            // A merchant without a BankId is looked up as bank 0 through GetValueOrDefault.
            var bankconfiguration = CacheManager.Instance.GetBankConfiguration(merchant.BankId.GetValueOrDefault());
            if (bankconfiguration == null)
                throw new SOLRANEXBusinessException(MwServerConstants.BankConfigurationMissing);

            FetchMerchantDashboardExternalReq request = new FetchMerchantDashboardExternalReq
            {
                MerchantId = requestParameter.MerchantId,
                TerminalId = requestParameter.TerminalId,


            };

            FetchMerchantDashboardExternalRes invoiceResponse = InvoiceCloudCommunicator.Instance.SendRequest<FetchMerchantDashboardExternalRes>(request, InvoiceCloudCommunicatorServices.FetchMerchantDashboard, Common.Constants.CUBELang.EN, false);
            // A null reply is treated as a connection failure and raises a system exception. A
            // reply with Success false is a business error carrying the remote message.
            if (invoiceResponse == null)
                throw new SOLRANEXSystemException(MwServerConstants.ServerConnectionError);
            if (!invoiceResponse.Success)
                throw new SOLRANEXBusinessException(invoiceResponse.Message);

            responseParameter.TotalAmountNotPaid = invoiceResponse.TotalAmountNotPaid;
            responseParameter.TotalAmountPaid = invoiceResponse.TotalAmountPaid;
            responseParameter.TotalCountInvoices = invoiceResponse.TotalCountInvoices;
            responseParameter.TotalCountNotPaid = invoiceResponse.TotalCountNotPaid;
            responseParameter.TotalCountPaid = invoiceResponse.TotalCountPaid;


            responseParameter.Success = Framework.Definitions.SuccessEnum.Yes;

        }



    }
}
