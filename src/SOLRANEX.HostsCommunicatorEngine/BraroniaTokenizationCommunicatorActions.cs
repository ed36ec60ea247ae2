namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>The actions of the Braronia tokenization host; each is the last part of its address.</summary>
    public enum BraroniaTokenizationCommunicatorActions
    {
        /// <summary>
        /// Sent as written in the address, so renaming a member changes the address it calls.
        /// </summary>
        Create
    }
}
