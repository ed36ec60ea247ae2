namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>The actions of the tokenization host; each is the last part of its address.</summary>
    public enum TokenizationCommunicatorActions
    {
        /// <summary>
        /// The name is appended to the host address, so renaming the member changes the address
        /// called.
        /// </summary>
        CreatePaymentToken
    }
}
