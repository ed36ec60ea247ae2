namespace SOLRANEX.Utilities
{
    /// <summary>The payer of a person-to-merchant payment, as its token carries it: card number (19 characters) then name.</summary>
    public class P2PTokenData
    {
        /// <summary>
        /// The first 19 characters of the token data, or all of it when shorter.
        /// </summary>
        public string CardNumber { get; set; }

        public string Name { get; set; }
    }
}
