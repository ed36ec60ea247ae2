/*
 * Response contract for push notifications, adding no members and carrying no DataContract
 * attribute.
 */
namespace Common.Message.CubeMessages.PayLink
{
    public class TxnPushNotificationsRes : PayLinkResponseBase
    {
    }
}
