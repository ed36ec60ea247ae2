namespace Common.Constants
{
    /// <summary>The channel of a transaction that a push notice names (the numbers of InterfaceSource).</summary>
    public enum NotificationLookup
    {
        Card = 1,
        AliasAccount = 2,
        P2Account = 3,
        QRCode = 6
    }
}
