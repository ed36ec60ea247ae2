namespace Common.Constants
{
    /// <summary>
    /// Keys of the notification messages in Resources/NotificationMessages.resx.
    /// </summary>
    public enum NotificationMessagesEnum
    {
        MER5,
        msgRefundSentToBank,
        msgPaymentReceivedFromBank,
        MerchantRefundFromTerminalToMerchant,
        MerchantPaymentFromTerminalToMerchant,
        WalletPaymentReceived
    }
}
