/*
 * Declares the merchant WCF contract over message types from PrivoraBillMessages and its
 * InvoiceCloudMessages namespace. Each operation maps one request type to one response type.
 * Besides saving and fetching merchants, assigned terminals and dashboard data, several operations
 * cover pay-link orders and documents. Method names are the default operation names, so renaming
 * one breaks existing clients.
 */
using System.ServiceModel;
using Common.Message.PrivoraBillMessages;
using Common.Message.PrivoraBillMessages.InvoiceCloudMessages;

namespace SOLRANEX.Services.Interfaces.PrivoraBill
{
    [ServiceContract]
    public interface IMerchant
    {
        [OperationContract]
        SaveMerchantRes SaveMerchant(SaveMerchantReq request);

        /// <summary>
        /// FetchOrderDetails and GetOrderDetails use types ending in Request and Response rather
        /// than Req and Res, and each has its own pair.
        /// </summary>
        [OperationContract]
        FetchOrderDetailsResponse FetchOrderDetails(FetchOrderDetailsRequest request);

        [OperationContract]
        GetOrderDetailsResponse GetOrderDetails(GetOrderDetailsRequest request);

        [OperationContract]
        SavePayLinkOrderDocumentRes SavePayLinkOrderDocument(SavePayLinkOrderDocumentReq request);

        /// <summary>
        /// The operation name differs from its message names: clients call OrderPaymentTransaction
        /// but send SearchPayLinkOrderPaymentReq.
        /// </summary>
        [OperationContract]
        SearchPayLinkOrderPaymentRes OrderPaymentTransaction(SearchPayLinkOrderPaymentReq request);

        [OperationContract]
        SavePayLinkOrderRes SavePayLinkOrder(SavePayLinkOrderReq request);

        [OperationContract]
        SearchPayLinkOrderRes SearchPayLinkOrder(SearchPayLinkOrderReq request);

        [OperationContract]
        FetchMerchantRes Fetch(FetchMerchantReq request);

        [OperationContract]
        FetchAssignedMerchantTerminalRes FetchAssignedTerminals(FetchAssignedMerchantTerminalReq request);

        [OperationContract]
        SaveMerchantDocumentRes SaveMerchantDocument(SaveMerchantDocumentReq request);

        [OperationContract]
        FetchMerchantDashboardRes FetchMerchantDashboard(FetchMerchantDashboardReq request);

        [OperationContract]
        CancelPaymentOrderRes CancelPaymentOrder(CancelPaymentOrderReq request);

        [OperationContract]
        SendOrderReminderRes SendOrderReminder(SendOrderReminderReq request);

        [OperationContract]
        SendEmailRes SendEmail(SendEmailReq request);
    }
}
