namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>The services of the PWMS wallet host; each is the last part of its address.</summary>
    public enum PWMSCommunicatorActions
    {
        /// <summary>
        /// Each name is sent as written, case included, as the last part of the address; renaming
        /// one breaks its call.
        /// </summary>
        AccountInq,
        CashOutFees,
        ChangeSystemMode,
        ConfirmMerchantTransfer,
        DepositEx,
        ForceAdvice,
        RegisterMerchant,
        SearchCommunicationLog,
        SearchExceptionLog,
        StartMerchantTransfer,
        UnregisterMobile,
        UpdateMerchant,
        // merchant management
        SendRequestToPay,
        UnRegisterMerchant
    }
}
