namespace Common.Constants
{
    /// <summary>
    /// Where a message comes from: the message type of its communication log, and the channel a push notice names
    /// (a card payment 1, an alias account 2, a person-to-merchant account 3, a phone QR 6).
    /// </summary>
    public enum InterfaceSource
    {
        VisaHost = 1,
        OctHost = 2,
        ChinaHost = 3,
        mVisaHost = 5,
        Phone = 6
    }
}
