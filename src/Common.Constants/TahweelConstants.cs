namespace Common.Constants
{
    /// <summary>Keys of the configuration parameters of Meeza Digital (Tahweel) and BraroNia QR codes.</summary>
    public static class TahweelConstants
    {
        public const string TahweelNetworkID = "TahweelNetworkID";
        public const string BraroNiaNetworkId = "BraroNiaNetworkId";
    }
}
