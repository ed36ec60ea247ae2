/*
 * Request contract for changing a user's password. It adds the user id, the old and new password
 * and a client version number to the PayLinkRequestBase fields, and holds data only.
 */
using Framework.Definitions.DataContract;
using Common.Message.LoginManagement;
using Framework.Definitions.ExceptionHandling;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class ForceUpdatePasswordReq : PayLinkRequestBase
    {
        [DataMember] public int UserId { get; set; }
        [DataMember] public string OldPassword { get; set; }
        [DataMember] public string NewPassword { get; set; }
        [DataMember] public int Version { get; set; }
    }
}
