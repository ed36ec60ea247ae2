/*
 * Request contract for one page of notifications, chosen by CurrentPage, plus a primary-merchant
 * flag. An absent CurrentPage reads as 0.
 */
using Framework.Definitions.DataContract;
using Common.Message.LoginManagement;
using Framework.Definitions.ExceptionHandling;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    public class GetNotificationListReq : PayLinkRequestBase
    {
        [DataMember] public int CurrentPage { get; set; }
        [DataMember] public bool IsPrimaryMerchant { get; set; }
    
    }
}
