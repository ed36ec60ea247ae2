/*
 * Declares the host WCF contract with HostMessages types. It obtains a new host id, fetches all
 * hosts or one host, saves, searches, and validates a host against a merchant.
 */
using System.ServiceModel;
using Common.Message.HostMessages;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface IHost
    {
        [OperationContract]
        GetNewHostIdRes GetNewHostId(GetNewHostIdReq request);

        [OperationContract]
        FetchAllHostRes FetchAll(FetchAllHostReq request);

        [OperationContract]
        FetchHostRes Fetch(FetchHostReq request);

        [OperationContract]
        SaveHostRes Save(SaveHostReq request);

        [OperationContract]
        SearchHostRes Search(SearchHostReq request);

        [OperationContract]
        ValidateHostWithMerchantRes ValidateHostWithMerchant(ValidateHostWithMerchantReq request);
    }
}
