/*
 * Exposes the system-preference calls: fetching and saving preferences, a keep-alive call, and
 * reading and changing the system mode, with a separate call for changes made from outside. Each
 * method forwards its request to ExecuteOperation with one operation class and returns its
 * response.
 */
using Common.Message.SysPrefrencesMessages;
using Framework.Definitions.Transform;
using SOLRANEX.Services.Interfaces.Transform;
using SOLRANEX.SysPrefrenceManagement;
using SysPrefrenceModule;

namespace SOLRANEX.Services.Transform
{
    public class SysPrefrenceService : SOLRANEXTransformServiceBase, ISysPrefrence
    {
        public FetchSysPrefrenceRes Fetch(FetchSysPrefrenceReq request)
        {
            return ExecuteOperation<FetchSysPrefrence, FetchSysPrefrenceReq, FetchSysPrefrenceRes>(request);
        }

        public SaveSysPrefrenceRes Save(SaveSysPrefrenceReq request)
        {
            return ExecuteOperation<SaveSysPrefrence, SaveSysPrefrenceReq, SaveSysPrefrenceRes>(request);
        }

        /// <summary>
        /// Typed with the base TransformRequestBase and TransformResponseBase, not with message
        /// types of its own.
        /// </summary>
        public TransformResponseBase KeepSystemAlive(TransformRequestBase request)
        {
            return ExecuteOperation<KeepSystemAlive, TransformRequestBase, TransformResponseBase>(request);
        }

        public GetSystemModeRes GetSystemMode(GetSystemModeReq request)
        {
            return ExecuteOperation<GetSystemMode, GetSystemModeReq, GetSystemModeRes>(request);
        }

        /// <summary>
        /// UpdateSystemMode and UpdateSystemModeExternal run different operation classes and take
        /// different request types.
        /// </summary>
        public UpdateSystemModeRes UpdateSystemMode(UpdateSystemModeReq request)
        {
            return ExecuteOperation<UpdateSystemMode, UpdateSystemModeReq, UpdateSystemModeRes>(request);
        }

        public UpdateSystemModeExternalRes UpdateSystemModeExternal(UpdateSystemModeExternalReq request)
        {
            return ExecuteOperation<UpdateSystemModeExternal, UpdateSystemModeExternalReq, UpdateSystemModeExternalRes>(request);
        }
    }
}
