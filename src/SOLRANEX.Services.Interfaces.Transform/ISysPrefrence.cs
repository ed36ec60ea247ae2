/*
 * Declares the system-preference WCF contract. It fetches and saves preferences, keeps the system
 * alive, and reads and updates the system mode, with a separate external update operation.
 */
using System.ServiceModel;
using Common.Message.SysPrefrencesMessages;
using Framework.Definitions.Transform;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface ISysPrefrence
    {
        [OperationContract]
        FetchSysPrefrenceRes Fetch(FetchSysPrefrenceReq request);

        [OperationContract]
        SaveSysPrefrenceRes Save(SaveSysPrefrenceReq request);

        /// <summary>
        /// Uses TransformRequestBase and TransformResponseBase directly, so it carries only what
        /// those base types define.
        /// </summary>
        [OperationContract]
        TransformResponseBase KeepSystemAlive(TransformRequestBase request);

        [OperationContract]
        GetSystemModeRes GetSystemMode(GetSystemModeReq request);

        [OperationContract]
        UpdateSystemModeRes UpdateSystemMode(UpdateSystemModeReq request);

        [OperationContract]
        UpdateSystemModeExternalRes UpdateSystemModeExternal(UpdateSystemModeExternalReq request);
    }
}
