/*
 * Serves the group and category-code contract by passing each request to the inherited
 * ExecuteOperation with the operation class of the same name from
 * SOLRANEX.GroupCategoryCodeManagement. The methods form fetch and save pairs for group data,
 * group accounts and group codes, plus one fetch of bank groups. The class keeps no fields and
 * imposes no order between these pairs.
 */
using Common.Message.GroupCategoryCodeMessages;
using SOLRANEX.GroupCategoryCodeManagement;
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class GroupCategoryCodeService : SOLRANEXTransformServiceBase, IGroupCategoryCode
    {
        /// <summary>
        /// FetchBankGroups has no save counterpart in this service.
        /// </summary>
        public FetchBankGroupsRes FetchBankGroups(FetchBankGroupsReq request)
        {
            return ExecuteOperation<FetchBankGroups, FetchBankGroupsReq, FetchBankGroupsRes>(request);
        }

        public FetchGroupDataRes FetchGroupData(FetchGroupDataReq request)
        {
            return ExecuteOperation<FetchGroupData, FetchGroupDataReq, FetchGroupDataRes>(request);
        }

        public SaveGroupRes SaveGroup(SaveGroupReq request)
        {
            return ExecuteOperation<SaveGroup, SaveGroupReq, SaveGroupRes>(request);
        }

        /// <summary>
        /// Accounts of a group are fetched and saved through their own operations, separate from
        /// the group's own data above.
        /// </summary>
        public FetchGroupAccountsRes FetchGroupAccounts(FetchGroupAccountsReq request)
        {
            return ExecuteOperation<FetchGroupAccounts, FetchGroupAccountsReq, FetchGroupAccountsRes>(request);
        }

        public SaveGroupAccountsRes SaveGroupAccounts(SaveGroupAccountsReq request)
        {
            return ExecuteOperation<SaveGroupAccounts, SaveGroupAccountsReq, SaveGroupAccountsRes>(request);
        }

        public FetchGroupCodesRes FetchGroupCodes(FetchGroupCodesReq request)
        {
            return ExecuteOperation<FetchGroupCodes, FetchGroupCodesReq, FetchGroupCodesRes>(request);
        }

        public SaveGroupCodesRes SaveGroupCodes(SaveGroupCodesReq request)
        {
            return ExecuteOperation<SaveGroupCodes, SaveGroupCodesReq, SaveGroupCodesRes>(request);
        }
    }
}
