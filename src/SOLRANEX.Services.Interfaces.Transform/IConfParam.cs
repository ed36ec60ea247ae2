/*
 * Declares the configuration-parameter WCF contract with fetch-all, fetch, save and search
 * operations. It also has ReloadCaching, whose Request and Response types resolve from one of the
 * two imported message namespaces.
 */
using System.ServiceModel;
using Common.Message.ConfParamaterMessages;
using Common.Message.CubeMessages;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface IConfParam
    {
        [OperationContract]
        FetchAllConfParamRes FetchAll(FetchAllConfParamReq request);

        [OperationContract]
        FetchConfParamRes Fetch(FetchConfParamReq request);

        [OperationContract]
        SaveConfParamRes Save(SaveConfParamReq request);

        [OperationContract]
        SearchConfParamRes Search(SearchConfParamReq request);

        [OperationContract]
        ReloadCachinResponse ReloadCaching(ReloadCachinRequest request);
    }
}
