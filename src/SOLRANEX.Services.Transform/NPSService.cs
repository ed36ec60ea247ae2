/*
 * Offers two NPS calls on the transform pipeline, a logged-in status query and a login, each
 * passed to its own operation. The local variables only hold the response before it is returned.
 */
using Common.Message.SysPrefrencesMessages;
using SOLRANEX.SysPrefrenceManagement;
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class NPSService : SOLRANEXTransformServiceBase, INPS
    {
        public GetNPSLoggedinStatusRes GetNPSLoggedinStatus(GetNPSLoggedinStatusReq request)
        {
            GetNPSLoggedinStatusRes getNPSLoggedinStatusRes = ExecuteOperation<GetNPSLoggedinStatus, GetNPSLoggedinStatusReq, GetNPSLoggedinStatusRes>(request);
            return getNPSLoggedinStatusRes;
        }
        public NPSLoginRes NPSLogin(NPSLoginReq request)
        {
            NPSLoginRes npsLoginRes = ExecuteOperation<NPSLogin, NPSLoginReq, NPSLoginRes>(request);
            return npsLoginRes;
        }


    }
}
