/*
 * Declares a WCF contract for groups, using GroupCategoryCodeMessages types. It lists bank groups,
 * fetches and saves group data, and fetches and saves group accounts and group codes. Every fetch
 * and every save has its own request and response type, so changing one leaves the others
 * untouched.
 */
using System.ServiceModel;
using Common.Message.GroupCategoryCodeMessages;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface IGroupCategoryCode
    {
        [OperationContract]
        FetchBankGroupsRes FetchBankGroups(FetchBankGroupsReq request);

        [OperationContract]
        FetchGroupDataRes FetchGroupData(FetchGroupDataReq request);

        [OperationContract]
        SaveGroupRes SaveGroup(SaveGroupReq request);

        [OperationContract]
        FetchGroupAccountsRes FetchGroupAccounts(FetchGroupAccountsReq request);

        [OperationContract]
        SaveGroupAccountsRes SaveGroupAccounts(SaveGroupAccountsReq request);

        [OperationContract]
        FetchGroupCodesRes FetchGroupCodes(FetchGroupCodesReq request);

        [OperationContract]
        SaveGroupCodesRes SaveGroupCodes(SaveGroupCodesReq request);
    }
}
