/*
 * StatusFlag's default value 0 is InActive, so an unset flag reads as inactive.
 */
namespace Common.Constants
{
    public static class Enums
    {
        public enum StatusFlag
        {
            InActive = 0,
            Active = 1
        }
    }
}
