/*
 * Keeps the order rule messages as fixed English sentences with no format slots, so each is shown
 * as it stands. Each names the part of an order request that failed: the request as a whole, its
 * merchant, terminal or amount, the order, the details request or the biller merchant.
 */
namespace Common.Constants
{
    /// <summary>Messages of the Invoice Cloud order rules.</summary>
    public static class InvoiceCloudCommunicatorErrorsConstants
    {
        public const string InvalidInitiateOrderRequest = "Invalid order request.";
        public const string InvalidInitiateOrderMerchantId = "Invalid merchant of the order.";
        public const string TerminalIsInactive = "The terminal is inactive.";
        public const string PaymentChannelsDisabled = "No payment channel of the terminal is enabled.";
        public const string InvalidInitiateOrderTerminalId = "Invalid terminal of the order.";
        public const string InvalidInitiateOrderAmount = "Invalid amount of the order.";
        public const string InvalidConfirmPaymentOrderId = "Invalid order.";
        public const string InvalidFetchOrderDetailsPoid = "Invalid order details request.";
        public const string InvalidFetchBillerMerchantId = "Invalid biller merchant.";
    }
}
