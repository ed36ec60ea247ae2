namespace Common.Constants
{
    /// <summary>Terminal constants that invoice operations read under this name.</summary>
    public static class TerminalConstants
    {
        /// <summary>States of a terminal (Terminal.Status), as TerminalStatus.</summary>
        public enum TerminalStatus
        {
            Inactive = 0,
            Enabled = 1
        }
    }
}
