/*
 * Stores the preference carried in the request through
 * SystemPrefrencesDBHelper.SaveSystemPrefrence and returns the id that call gives back. It makes
 * no checks of its own on the preference before passing it on.
 */
using Common.Message.SysPrefrencesMessages;
using Framework.Core;
using SOLRANEX.DBHelper;

namespace SysPrefrenceModule
{
    public class SaveSysPrefrence : SaveSysPrefrence<SaveSysPrefrenceReq, SaveSysPrefrenceRes>
    {
    }
    
    public class SaveSysPrefrence<T, R> : TransformOperationBase<T, R>
                    where T : SaveSysPrefrenceReq, new()
                    where R : SaveSysPrefrenceRes, new()
    {
        protected override bool IgnoreCheckMaintenanceMode => true;
        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.SysPrefrenceId = SystemPrefrencesDBHelper.SaveSystemPrefrence(requestParameter.SystemPrefrence);
            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
    }
}
