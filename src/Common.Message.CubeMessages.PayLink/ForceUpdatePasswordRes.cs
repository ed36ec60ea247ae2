/*
 * Response contract for the password change. It adds only an IsBlocked flag to
 * PayLinkResponseBase, and that flag reads false unless the sender sets it.
 */
using Framework.Definitions.DataContract;
using Framework.Definitions.DataManager;
using Common.Message.LoginManagement;
using Framework.Definitions.ExceptionHandling;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class ForceUpdatePasswordRes : PayLinkResponseBase
    {
        [DataMember] public bool IsBlocked { get; set; }
    }
}
