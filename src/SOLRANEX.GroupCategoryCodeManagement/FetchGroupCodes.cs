/*
 * Splits the cached merchant category code list into two lists for one bank: the codes assigned to
 * the requested group, and the codes that no group in that bank holds yet. The bank's relations
 * are read once from the database and filtered in memory, so codes owned by other groups of the
 * same bank appear in neither list.
 */
#region using directives

using System.Collections.Generic;
using System.Linq;
using Common.Message.GroupCategoryCodeMessages;
using Framework.Core;
using Common.Exceptions;
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.DBHelper;
using Framework.Manager;

#endregion

namespace SOLRANEX.GroupCategoryCodeManagement 
{
	public class FetchGroupCodes : FetchGroupCodes<FetchGroupCodesReq, FetchGroupCodesRes>
	{
        public FetchGroupCodes () { }
    }

	public class FetchGroupCodes<T,R> : TransformOperationBase<T,R>
		where T : FetchGroupCodesReq, new()
		where R : FetchGroupCodesRes, new()
	{
		protected override void Execute( T requestParameter, R responseParameter )
		{
            List<MerchantCategoryCode> merchantCategoryCodes = CacheManager.Instance.MerchantCategoryCodeList;
            List<GroupCategoryCodeRelation> allBankGroupsCodes = GroupCategoryCodeRelationDbHelper.GetAllCategoryCodesRelationByBankId(requestParameter.BankId);
            List<GroupCategoryCodeRelation> bankGroupcodes = allBankGroupsCodes.Where(x => x.GroupId == requestParameter.GroupId)?.ToList();
            List<GroupCategoryCodeRelation> otherBankGroupsCodes = allBankGroupsCodes.Where(x => x.GroupId != requestParameter.GroupId)?.ToList();
            // A code goes into BankGroupCategoryCodes when some relation of this group points at
            // its Id.
            responseParameter.BankGroupCategoryCodes = merchantCategoryCodes.Where(x => bankGroupcodes.Any(y => y.CategoryCodeId == x.Id)).ToList();
            // Codes held by any group of the bank, this one included, are excluded, leaving only
            // codes still free to assign.
            responseParameter.MerchantCategoryCodes = merchantCategoryCodes.Where(x => !allBankGroupsCodes.Any(y => y.CategoryCodeId == x.Id)).ToList();
        }
	}
}
