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
        IdentityAgent = 112,
        /// <summary>A printed QR code of a shop, paid through the merchant's digital QR terminal (DigQRNodeId).</summary>
        QR = 113,
        /// <summary>A screen that shows a QR code per payment, paid through the merchant's digital QR terminal.</summary>
        DynQR = 114
    }
}
