namespace Common.Constants
{
    /// <summary>The status of an mVisa order (mVisaOrder.Status).</summary>
    public enum OrderStatus
    {
        Pending = 0,
        Paid = 1
    }
}
