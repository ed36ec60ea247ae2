/*
 * Declares a WCF contract whose single Fetch operation exchanges FetchLookupReq for
 * FetchLookupRes.
 */
using System.ServiceModel;
using Common.Message.PrivoraBillMessages;

namespace SOLRANEX.Services.Interfaces.PrivoraBill
{
    [ServiceContract]
    public interface ILookup
    {
        [OperationContract]
        FetchLookupRes Fetch(FetchLookupReq request);
    }
}
