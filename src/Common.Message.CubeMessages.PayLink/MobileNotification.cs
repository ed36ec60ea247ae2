/*
 * Contract for one notification entry: an id, the target mobile, text, date and time as separate
 * strings, three status flags and an embedded Transaction. It is the element type of
 * GetNotificationListRes.Notifications, and its Transaction member can be null when no transaction
 * is attached.
 */
using Framework.Definitions.DataContract;
using Framework.Definitions.DataManager;
using Common.Message.LoginManagement;
using Framework.Definitions.ExceptionHandling;
using Framework.Definitions.Cube;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using SOLRANEX.Utilities;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class MobileNotification
    {
        [DataMember] public Int64 Id { get; set; }
        [DataMember] public string MobileNumber { get; set; }
        [DataMember] public string Message { get; set; }
        [DataMember] public string Date { get; set; }
        [DataMember] public string Time { get; set; }
        [DataMember] public bool Seen { get; set; }
        [DataMember] public bool Paid { get; set; }
        [DataMember] public bool IsSend { get; set; }
        [DataMember] public Transaction Transaction { get; set; }
    }
}
