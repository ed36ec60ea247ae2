namespace Common.Constants
{
    /// <summary>States of a row of a bulk request-to-pay file.</summary>
    public enum R2PMasterDetailStatus
    {
        Invalid = 1,
        Valid = 2,
        Sending = 3,
        Sent = 4,
        InvalidRequest = 5
    }
}
