/*
 * Response contract for the one-time password check, adding no members to the response base.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckMobilePayOTPRes : PayLinkResponseBase
    {
    }
}
