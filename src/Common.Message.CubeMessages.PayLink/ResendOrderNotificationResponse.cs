/*
 * Response contract that adds no members to PayLinkResponseBase.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ResendOrderNotificationResponse : PayLinkResponseBase
    {

    }
}
