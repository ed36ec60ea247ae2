/*
 * Declares the app-version WCF contract, which fetches one version or all versions, saves,
 * searches and assigns a version to terminals. Each operation has its own request and response
 * type from AppVersionMessages.
 */
using System.ServiceModel;
using Common.Message.AppVersionMessages;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface IAppVersion
    {
        [OperationContract]
        FetchAppVersionRes Fetch(FetchAppVersionReq request);

        [OperationContract]
        FetchAllAppVersionRes FetchAll(FetchAllAppVersionReq request);

        [OperationContract]
        SaveAppVersionRes Save(SaveAppVersionReq request);

        [OperationContract]
        AssignAppVersionToTerminalsRes AssignAppVersionToTerminals(AssignAppVersionToTerminalsReq request);

        [OperationContract]
        SearchAppVersionRes Search(SearchAppVersionReq request);
    }
}
