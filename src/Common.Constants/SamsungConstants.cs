/*
 * Fixed protocol type and version strings, plus a nested enum whose only member, CreateCheckout,
 * is 1.
 */
namespace Common.Constants
{
    public static class SamsungConstants
    {
        public const string ProtocolType = "3DS";
        public const string ProtocolVersion = "80";

        public enum TrasnactionType
        {
            CreateCheckout = 1
        }
    }
}
