/*
 * Manages app version records on the transform pipeline: fetching one, fetching all, searching,
 * saving, and assigning a version to terminals. Each method hands its request to a fresh operation
 * through the inherited helper and returns that operation's response.
 */
using Common.Message.AppVersionMessages;
using SOLRANEX.AppVersionManagement;
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class AppVersionService : SOLRANEXTransformServiceBase, IAppVersion
    {
        public FetchAppVersionRes Fetch(FetchAppVersionReq request)
        {
            return ExecuteOperation<FetchAppVersion, FetchAppVersionReq, FetchAppVersionRes>(request);
        }
        public FetchAllAppVersionRes FetchAll(FetchAllAppVersionReq request)
        {
            return ExecuteOperation<FetchAllAppVersion, FetchAllAppVersionReq, FetchAllAppVersionRes>(request);
        }
        public SaveAppVersionRes Save(SaveAppVersionReq request)
        {
            return ExecuteOperation<SaveAppVersion, SaveAppVersionReq, SaveAppVersionRes>(request);
        }
        /// <summary>
        /// Assignment to terminals is its own operation, separate from Save. This class does not
        /// chain Save into it, so callers make both calls themselves.
        /// </summary>
        public AssignAppVersionToTerminalsRes AssignAppVersionToTerminals(AssignAppVersionToTerminalsReq request)
        {
            return ExecuteOperation<AssignAppVersionToTerminals, AssignAppVersionToTerminalsReq, AssignAppVersionToTerminalsRes>(request);
        }

        public SearchAppVersionRes Search(SearchAppVersionReq request)
        {
            return ExecuteOperation<SearchAppVersion, SearchAppVersionReq, SearchAppVersionRes>(request);
        }
    }
}
