namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>The controllers of the Braronia tokenization host; each is a part of its address.</summary>
    public enum BraroniaTokenizationCommunicatorControllers
    {
        /// <summary>
        /// The Controller suffix is stripped, so this member addresses Merchant.
        /// </summary>
        MerchantController
    }
}
