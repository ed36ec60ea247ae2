namespace Common.Constants
{
    /// <summary>Codes of general data that merchant operations import with a static using; they take no member from it.</summary>
    public static class GeneralDataCodesConstants
    {
    }
}
