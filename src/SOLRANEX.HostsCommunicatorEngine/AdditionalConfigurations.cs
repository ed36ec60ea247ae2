namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>Settings of one call that a gateway communicator needs beyond the host's own.</summary>
    public class AdditionalConfigurations
    {
        /// <summary>
        /// Subclasses add each gateway's account; this base holds only TranactionNo.
        /// </summary>
        public string TranactionNo { get; set; }
    }
}
