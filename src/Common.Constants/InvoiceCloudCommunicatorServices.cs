namespace Common.Constants
{
    /// <summary>The services of the Invoice Cloud platform; each is the last part of its address.</summary>
    public enum InvoiceCloudCommunicatorServices
    {
        InitiateOrder
    }
}
