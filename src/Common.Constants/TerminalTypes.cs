namespace Common.Constants
{
    public enum TerminalTypes
    {
        POS = 1,
        MiniPOS = 2,
        Web = 3,
        InvoicesAndLinks = 4,
        EcommerceTerminal = 5,
        TerminalQR = 6,
        VPOS = 7,
        Vpos = 8,
        Mobile = 9,
        Ordinary = 10,
        CSoft = 11,
        Gestures = 12,
        KasperskyCSoft = 13,
        IdentityAgent = 14
    }
}
