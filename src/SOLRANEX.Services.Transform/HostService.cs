/*
 * Serves the host contract by forwarding each request to the inherited ExecuteOperation and
 * returning its result. Operation names are unqualified and resolve through the imported
 * HostModule or SOLRANEX.HostManagement namespace, so a same-named class in both would break the
 * build.
 */
using Common.Message.HostMessages;
using HostModule;
using SOLRANEX.HostManagement;
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class HostService : SOLRANEXTransformServiceBase, IHost
    {
        /// <summary>
        /// GetNewHostId runs its own operation, and this class does not carry the value it returns
        /// into a later Save call.
        /// </summary>
        public GetNewHostIdRes GetNewHostId(GetNewHostIdReq request)
        {
            return ExecuteOperation<GetNewHostId, GetNewHostIdReq, GetNewHostIdRes>(request);
        }

        public FetchAllHostRes FetchAll(FetchAllHostReq request)
        {
            return ExecuteOperation<FetchAllHost, FetchAllHostReq, FetchAllHostRes>(request);
        }

        public FetchHostRes Fetch(FetchHostReq request)
        {
            return ExecuteOperation<FetchHost, FetchHostReq, FetchHostRes>(request);
        }

        public SaveHostRes Save(SaveHostReq request)
        {
            return ExecuteOperation<SaveHost, SaveHostReq, SaveHostRes>(request);
        }

        public SearchHostRes Search(SearchHostReq request)
        {
            return ExecuteOperation<SearchHost, SearchHostReq, SearchHostRes>(request);
        }

        /// <summary>
        /// ValidateHostWithMerchant is a separate operation with its own messages.
        /// </summary>
        public ValidateHostWithMerchantRes ValidateHostWithMerchant(ValidateHostWithMerchantReq request)
        {
            return ExecuteOperation<ValidateHostWithMerchant, ValidateHostWithMerchantReq, ValidateHostWithMerchantRes>(request);
        }
    }
}
