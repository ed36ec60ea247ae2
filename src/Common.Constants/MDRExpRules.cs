/*
 * Declares an enum with no members; any value must come from a cast.
 */
namespace Common.Constants
{
    public enum MDRExpRules
    {
    }
}
