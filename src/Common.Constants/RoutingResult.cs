/*
 * Three results numbered 1 to 3. The default value, 0, matches none of them.
 */
namespace Common.Constants
{
    public enum RoutingResult
    {
        Error = 1,
        Reject = 2,
        Failed = 3
    }
}
