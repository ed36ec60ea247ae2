namespace SOLRANEX.ISOEngine
{
    /// <summary>The application layer of the POS terminal dialects; its field numbers are those of <see cref="SOLRANEX.ISOEngine.ISOFields"/>.</summary>
    public static class ISO8583ApplicationLayer
    {
        public enum ISOFields
        {
        }
    }
}
