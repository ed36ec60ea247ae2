/*
 * Response contract adding only a 64-bit NotificationId to PayLinkResponseBase. The id reads 0
 * when not set.
 */
using Framework.Definitions.DataContract;
using Framework.Definitions.DataManager;
using Common.Message.LoginManagement;
using Framework.Definitions.ExceptionHandling;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class SendMobilePayOTPRes : PayLinkResponseBase
    {
        [DataMember]
        public Int64 NotificationId { get; set; }
    }
}
