namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>The network management messages of a switch session; each value is its function code (field 24).</summary>
    public enum NetworkMessages
    {
        /// <summary>
        /// Each value is written as text into field 24, so it must equal the switch's function
        /// code.
        /// </summary>
        SignOn = 801,
        SignOff = 802,
        Echo = 831
    }
}
