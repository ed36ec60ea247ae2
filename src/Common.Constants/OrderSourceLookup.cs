namespace Common.Constants
{
    /// <summary>Who made a QR order (QROrder.OrderSource): a terminal 0, the PayInterface payment page 1.</summary>
    public enum OrderSourceLookup
    {
        Payinter = 1
    }
}
