/*
 * Gives every language spelling its own value, so English 0 and EN 2 never compare equal.
 */
namespace Common.Constants
{
    public enum CUBELang
    {
        English = 0,
        Arabic = 1,
        EN = 2,
        AR = 3,
        en = 4,
        ar = 5,
        En = 6,
        ENGLISH = 7,
        Eng = 8,
        ARABIC = 9,
        ESP = 10,
        fa = 11,
        FA = 12,
        Local = 13
    }
}
