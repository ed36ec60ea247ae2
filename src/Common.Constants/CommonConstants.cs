namespace Common.Constants
{
    /// <summary>Constants that merchant operations import with a static using; they take no member from it.</summary>
    public static class CommonConstants
    {
    }
}
