namespace Common.Constants
{
    /// <summary>The language of a terminal request, as the number it sends.</summary>
    public enum Language
    {
        ENGLISH = 0,
        ARABIC = 1
    }
}
