/*
 * Response contract holding a page of notifications as MobileNotification items. The list is null
 * when the sender sets none, so callers should check it before iterating.
 */
using Framework.Definitions.DataContract;
using Framework.Definitions.DataManager;
using Common.Message.LoginManagement;
using Framework.Definitions.ExceptionHandling;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    public class GetNotificationListRes : PayLinkResponseBase
    {
        [DataMember] public List<MobileNotification> Notifications { get; set; }
    }
}
