namespace Common.Constants
{
    /// <summary>The NPG switch: the HostId of its row in Hosts, and how long a login waits for its sign-on answer.</summary>
    public static class NPGConstants
    {
        public const int NPGHostId = 500;
        public const int LoginTimeoutSeconds = 20;
        /// <summary>The action code of a network management request the switch or we accept.</summary>
        public const string NetworkAccepted = "800";
    }
}
