/*
 * Response to cancelling a push order. It adds no members to the common response.
 */
namespace Common.Message.CubeMessages.PayLink
{
    public class CancelPushOrderRes : PayLinkResponseBase
    {
    }
}
