namespace SOLRANEX.Utilities
{
    /// <summary>One BASE24 token of a message's token data: its two-character id and its data.</summary>
    public class Token
    {
        /// <summary>
        /// Two characters when read by TokenParser. Data can be shorter than its stated length.
        /// </summary>
        public string Id { get; set; }

        public string Data { get; set; }
    }
}
