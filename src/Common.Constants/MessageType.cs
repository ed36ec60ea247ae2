namespace Common.Constants
{
    /// <summary>How a host's messages travel: the adapter family (ISO or HTTP) and, for ISO hosts, the framing.</summary>
    public enum MessageType
    {
        ISOExternal = 1,
        ISOInternal = 2,
        HTTPExternal = 3,
        HTTPInternal = 4,
        DukptHTTPInternal = 5,
        Clearing = 6,
        Initialize = 7,
        Settlement = 8,
        AutoSettlement = 9,
        Reconcile = 10,
        Binary = 11,
        ASCII = 12
    }
}
