namespace SOLRANEX.TerminalManagement
{
    /// <summary>Ids of the terminal types that the merchant's save gives accounts to.</summary>
    public enum TerminalType
    {
        /// <summary>The merchant's digital QR terminal, which carries its wallet and mVisa accounts.</summary>
        mPOSTerminal = 104,
        VPOSVirtualTerminal = 105
    }
}
