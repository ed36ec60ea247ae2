namespace Common.Constants
{
    /// <summary>Messages of the Invoice Cloud order rules.</summary>
    public static class InvoiceCloudCommunicatorErrorsConstants
    {
        public const string InvalidInitiateOrderRequest = "Invalid order request.";
        public const string InvalidInitiateOrderMerchantId = "Invalid merchant of the order.";
        public const string TerminalIsInactive = "The terminal is inactive.";
        public const string PaymentChannelsDisabled = "No payment channel of the terminal is enabled.";
    }
}
