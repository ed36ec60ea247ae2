/*
 * Serves the configuration-parameter contract by forwarding each request to the inherited
 * ExecuteOperation, with the operation class as the first type argument, and returning the result
 * unchanged. The methods have short names such as Fetch, Save and Search, while their operation
 * classes carry the ConfParam suffix.
 */
using Common.Message.ConfParamaterMessages;
using Common.Message.CubeMessages;
using SOLRANEX.ConfParamaterManagement;
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class ConfParamService : SOLRANEXTransformServiceBase, IConfParam
    {
        public FetchAllConfParamRes FetchAll(FetchAllConfParamReq request)
        {
            return ExecuteOperation<FetchAllConfParam, FetchAllConfParamReq, FetchAllConfParamRes>(request);
        }

        public FetchConfParamRes Fetch(FetchConfParamReq request)
        {
            return ExecuteOperation<FetchConfParam, FetchConfParamReq, FetchConfParamRes>(request);
        }

        public SaveConfParamRes Save(SaveConfParamReq request)
        {
            return ExecuteOperation<SaveConfParam, SaveConfParamReq, SaveConfParamRes>(request);
        }

        public SearchConfParamRes Search(SearchConfParamReq request)
        {
            return ExecuteOperation<SearchConfParam, SearchConfParamReq, SearchConfParamRes>(request);
        }

        /// <summary>
        /// ReloadCaching pairs the ReloadCaching operation with ReloadCachinRequest and
        /// ReloadCachinResponse, spelled as they stand, instead of Req and Res types.
        /// </summary>
        public ReloadCachinResponse ReloadCaching(ReloadCachinRequest request)
        {
            return ExecuteOperation<ReloadCaching, ReloadCachinRequest, ReloadCachinResponse>(request);
        }
    }
}
