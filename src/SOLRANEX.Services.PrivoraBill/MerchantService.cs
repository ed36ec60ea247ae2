/*
 * Routes merchant, pay-link order, order detail, document, dashboard and messaging requests to
 * their operation classes. Every method is one call to the inherited ExecuteOperation, which
 * creates a new operation object for the request and returns that operation's response. The class
 * keeps no state between calls, so the methods need no particular order. Request and response
 * types must derive from the PrivoraBill bases because of the helper's constraints.
 */
using Common.Message.PrivoraBillMessages;
using Common.Message.PrivoraBillMessages.InvoiceCloudMessages;
using SOLRANEX.PrivoraBillManagement;
using SOLRANEX.PrivoraBillManagement.Invoice;
using SOLRANEX.Services.Interfaces.PrivoraBill;

namespace SOLRANEX.Services.PrivoraBill
{
    public class MerchantService : PrivoraBillServiceBase, IMerchant
    {
        public SaveMerchantRes SaveMerchant(SaveMerchantReq request)
        {
            return ExecuteOperation<SaveMerchant, SaveMerchantReq, SaveMerchantRes>(request);
        }
        /// <summary>
        /// FetchOrderDetails and GetOrderDetails use Request and Response message names and
        /// operations ending in Service, yet they reach those operations exactly as the other
        /// methods do.
        /// </summary>
        public FetchOrderDetailsResponse FetchOrderDetails(FetchOrderDetailsRequest request)
        {
            return ExecuteOperation<FetchOrderDetailsService, FetchOrderDetailsRequest, FetchOrderDetailsResponse>(request);
        }
        public GetOrderDetailsResponse GetOrderDetails(GetOrderDetailsRequest request)
        {
            return ExecuteOperation<GetOrderDetailsService, GetOrderDetailsRequest, GetOrderDetailsResponse>(request);
        }
        public SavePayLinkOrderDocumentRes SavePayLinkOrderDocument(SavePayLinkOrderDocumentReq request)
        {
            return ExecuteOperation<SavePayLinkOrderDocument, SavePayLinkOrderDocumentReq, SavePayLinkOrderDocumentRes>(request);
        }
        /// <summary>
        /// The public name OrderPaymentTransaction differs from its operation,
        /// SearchPayLinkOrderPayment; callers reach that payment search only through this name.
        /// </summary>
        public SearchPayLinkOrderPaymentRes OrderPaymentTransaction(SearchPayLinkOrderPaymentReq request)
        {
            SearchPayLinkOrderPaymentRes searchPayLinkOrderPaymentRes = ExecuteOperation<SearchPayLinkOrderPayment, SearchPayLinkOrderPaymentReq, SearchPayLinkOrderPaymentRes>(request);
            return searchPayLinkOrderPaymentRes;
        }
        /// <summary>
        /// Each call gets its own operation instance, so this class holds nothing between a
        /// pay-link order save and a later search.
        /// </summary>
        public SavePayLinkOrderRes SavePayLinkOrder(SavePayLinkOrderReq request)
        {
            return ExecuteOperation<SavePayLinkOrder, SavePayLinkOrderReq, SavePayLinkOrderRes>(request);
        }
        public SearchPayLinkOrderRes SearchPayLinkOrder(SearchPayLinkOrderReq request)
        {
            return ExecuteOperation<SearchPayLinkOrder, SearchPayLinkOrderReq, SearchPayLinkOrderRes>(request);
        }
        /// <summary>
        /// Fetch and FetchAssignedTerminals both read merchant data but go to different operations,
        /// FetchMerchant and FetchAssignedMerchantTerminals.
        /// </summary>
        public FetchMerchantRes Fetch(FetchMerchantReq request)
        {
            return ExecuteOperation<FetchMerchant, FetchMerchantReq, FetchMerchantRes>(request);
        }
        public FetchAssignedMerchantTerminalRes FetchAssignedTerminals(FetchAssignedMerchantTerminalReq request)
        {
            return ExecuteOperation<FetchAssignedMerchantTerminals, FetchAssignedMerchantTerminalReq, FetchAssignedMerchantTerminalRes>(request);
        }

        public SaveMerchantDocumentRes SaveMerchantDocument(SaveMerchantDocumentReq request)
        {
            return ExecuteOperation<SaveMerchantDocument, SaveMerchantDocumentReq, SaveMerchantDocumentRes>(request);
        }

        public FetchMerchantDashboardRes FetchMerchantDashboard(FetchMerchantDashboardReq request)
        {
            return ExecuteOperation<FetchMerchantDashboard, FetchMerchantDashboardReq, FetchMerchantDashboardRes>(request);
        }

        /// <summary>
        /// Cancelling an order, sending a reminder and sending an email are separate operations,
        /// and the service does not chain them. Whatever a cancel triggers comes from the
        /// CancelPaymentOrder operation alone.
        /// </summary>
        public CancelPaymentOrderRes CancelPaymentOrder(CancelPaymentOrderReq request)
        {
            return ExecuteOperation<CancelPaymentOrder, CancelPaymentOrderReq, CancelPaymentOrderRes>(request);
        }
        public SendOrderReminderRes SendOrderReminder(SendOrderReminderReq request)
        {
            return ExecuteOperation<SendOrderReminder, SendOrderReminderReq, SendOrderReminderRes>(request);
        }
        public SendEmailRes SendEmail(SendEmailReq request)
        {
            return ExecuteOperation<SendEmail, SendEmailReq, SendEmailRes>(request);
        }
    }
}
