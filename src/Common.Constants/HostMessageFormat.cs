namespace Common.Constants
{
    /// <summary>The message formats of the card gateways that old merchant requests name (values of MessageFormat).</summary>
    public enum HostMessageFormat
    {
        MPGS = MessageFormat.MPGS,
        MiGS = MessageFormat.MiGSISOPackagingScheme,
        CyberSourceIcr = MessageFormat.CyberSourceHTTPPackagingScheme
    }
}
