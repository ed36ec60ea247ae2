namespace SOLRANEX.ISOEngine
{
    /// <summary>How a field is laid out: fixed length, or variable with a two or three digit length before it.</summary>
    public enum IsoType
    {
        ALPHA,
        NUMERIC,
        BITMAP,
        LLVAR,
        LLLVAR,
        BINARY,
        LLBIN,
        LLLBIN
    }
}
