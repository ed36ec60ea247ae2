/*
 * Response contract for order cancellation, adding no members to the PayLink response base.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CancelOrderRes : PayLinkResponseBase
    {
        
    }
}
