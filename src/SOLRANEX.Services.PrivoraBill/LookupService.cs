/*
 * Serves lookup fetch requests by passing them to a new FetchLookup operation through the
 * inherited helper and returning its response directly.
 */
using Common.Message.PrivoraBillMessages;
using SOLRANEX.PrivoraBillManagement;
using SOLRANEX.Services.Interfaces.PrivoraBill;

namespace SOLRANEX.Services.PrivoraBill
{
    public class LookupService : PrivoraBillServiceBase, ILookup
    {
        public FetchLookupRes Fetch(FetchLookupReq request)
        {
            return ExecuteOperation<FetchLookup, FetchLookupReq, FetchLookupRes>(request);
        }

    }
}
