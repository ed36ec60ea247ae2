/*
 * Lists 24 services without explicit values, so each takes its position from 0, from InitiateOrder
 * 0 to GetMerchantInvoiceBalanceEx 23. Inserting or reordering members changes every later number,
 * and renaming a member changes the address part it stands for.
 */
namespace Common.Constants
{
    /// <summary>The services of the Invoice Cloud platform; each is the last part of its address.</summary>
    public enum InvoiceCloudCommunicatorServices
    {
        InitiateOrder,
        OrdersSearch,
        OrderPaymentsSearch,
        OrderDetailsInq,
        OrderDetails,
        SendOrderReminder,
        CancelPaymentOrder,
        ChangePaymentOrderStatus,
        FetchMerchantDashboard,
        GetLastOrder,
        OrderStatusInquiry,
        ConfirmPaymentOrder,
        ConfirmOrderStatus,
        RevertOrderStatus,
        SendPaymentOrder,
        BillerLookup,
        FetchInvoice,
        FetchInvoiceEx,
        NotifyInvoice,
        ExGetPaidInvoice,
        GetLastInvoiceTransaction,
        SearchInvoiceTransactionsEx,
        GetMerchantInvoiceBalance,
        GetMerchantInvoiceBalanceEx
    }
}
