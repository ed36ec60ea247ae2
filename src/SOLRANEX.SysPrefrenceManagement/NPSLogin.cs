using Common.Message.SysPrefrencesMessages;

namespace SOLRANEX.SysPrefrenceManagement
{
    /// <summary>The switch login of NPSService: the NPG login (NPGLogin), under the name the service gives it.</summary>
    public class NPSLogin : NPGLogin<NPSLoginReq, NPSLoginRes>
    {
    }
}
