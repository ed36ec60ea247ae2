/*
 * Replaces the set of merchant category codes assigned to one group in a bank with the list given
 * in the request. After confirming that the group belongs to the bank, it loads every code
 * relation of the bank and rejects the request if any requested code already belongs to another
 * group. It then deletes this group's relations that are missing from the request and inserts
 * relations for requested codes the group lacks. Codes present on both sides are left untouched
 * and are not reported in Ids.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.Linq;
using Common.Message.GroupCategoryCodeMessages;
using Framework.Core;
using Common.Exceptions;
using Common.Constants;
using SOLRANEX.DBHelper;
using Common.DbPropertyLayer;
using Framework.Definitions;

#endregion

namespace SOLRANEX.GroupCategoryCodeManagement 
{
	public class SaveGroupCodes : SaveGroupCategory<SaveGroupCodesReq, SaveGroupCodesRes>
	{
        public SaveGroupCodes () { }
    }

	public class SaveGroupCategory<T,R> : TransformOperationBase<T,R>
		where T : SaveGroupCodesReq, new()
		where R : SaveGroupCodesRes, new()
	{
		protected override void Execute( T requestParameter, R responseParameter )
		{
            bool groupExistInBank = GroupCategoryCodeDbHelper.CheckIfGroupExistInBank(requestParameter.BankId, requestParameter.GroupId);
            if (!groupExistInBank)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.GroupNotExistInBank);
            }

            // A null list is treated as empty, which deletes every code the group currently holds.
            if (requestParameter.GroupCodesIds == null)
                requestParameter.GroupCodesIds = new List<int>();

            List<GroupCategoryCodeRelation> allBankGroupsCodes = GroupCategoryCodeRelationDbHelper.GetAllCategoryCodesRelationByBankId(requestParameter.BankId);
            List<GroupCategoryCodeRelation> otherBankGroupsCodes = allBankGroupsCodes.Where(x => x.GroupId != requestParameter.GroupId).ToList();
            List<GroupCategoryCodeRelation> bankGroupCodes = allBankGroupsCodes.Where(x => x.GroupId == requestParameter.GroupId).ToList();


            // This check runs before any delete or insert, so a rejected request changes nothing.
            bool alreadyExists = requestParameter.GroupCodesIds.Any(x => otherBankGroupsCodes.Any(y => y.CategoryCodeId == x));

            if(alreadyExists)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.CategoryCodesMustNotDuplicated);
            }

            foreach (GroupCategoryCodeRelation gcc in bankGroupCodes)
            {
                if (!requestParameter.GroupCodesIds.Contains(gcc.CategoryCodeId))
                {
                    GroupCategoryCodeRelationDbHelper.DeleteGroupCode(requestParameter.BankId, gcc.CategoryCodeId, requestParameter.GroupId);
                }
            }

            responseParameter.Ids = new List<long>();

            foreach (int code in requestParameter.GroupCodesIds)
            {
                // Example: the group holds {5, 7} and the request is {7, 9}; 5 was deleted above,
                // 7 is skipped here and only 9 is inserted, so Ids holds one new id.
                if (!bankGroupCodes.Select(x => x.CategoryCodeId).Contains(code))
                responseParameter.Ids.Add(GroupCategoryCodeRelationDbHelper.SaveGroupCategoryCode(new GroupCategoryCodeRelation()
                {
                    BankId = requestParameter.BankId,
                    CategoryCodeId = code,
                    GroupId = requestParameter.GroupId
                }));
            }

            responseParameter.Success = SuccessEnum.Success;
        }
	}
}
