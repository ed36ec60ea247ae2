namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>The services of the PayInterface payment page; each is the last part of its address.</summary>
    public enum PayInterfaceCommunicatorServices
    {
        /// <summary>
        /// Posted to as PayInterfaceUrl/CheckStatus, so the name must match the page's path
        /// exactly.
        /// </summary>
        CheckStatus
    }
}
