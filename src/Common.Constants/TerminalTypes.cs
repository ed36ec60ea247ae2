namespace Common.Constants
{
    /// <summary>
    /// Ids of the terminal types (table TerminalTypes).
    /// </summary>
    public enum TerminalTypes
    {
        MiniPOS = 101,
        POS = 102,
        Web = 103,
        EcommerceTerminal = 103,
        TerminalQR = 104,
        VPOS = 105,
        Vpos = 105,
        InvoicesAndLinks = 106,
        Mobile = 107,
        Ordinary = 108,
        CSoft = 109,
        Gestures = 110,
        KasperskyCSoft = 111,
        IdentityAgent = 112
    }
}
