namespace Common.Constants
{
    public static class MaskData
    {
        /// <summary>What a secret value (an encrypted configuration parameter) shows instead of itself.</summary>
        public const string DefaultMask = "********";
    }
}
