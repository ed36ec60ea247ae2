/*
 * Merchant is 0 and Terminal follows as 1.
 */
namespace Common.Message.CubeMessages.PayLink
{
    public enum LoggedInUserType
    {
        Merchant = 0,
        Terminal,
    }
}
