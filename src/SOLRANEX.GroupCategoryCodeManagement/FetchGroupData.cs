/*
 * Returns the name, auto-settlement days and bank id of one group after checking that it belongs
 * to the requested bank. Two checks run in order: a missing bank-group pairing raises
 * GroupNotExistInBank, and a fetch that still returns null raises InvalidGroupId, so callers get a
 * business exception instead of an empty response.
 */
#region using directives

using Common.Message.GroupCategoryCodeMessages;
using Framework.Core;
using Common.Exceptions;
using Common.Constants;
using SOLRANEX.DBHelper;
using Common.DbPropertyLayer;

#endregion

namespace SOLRANEX.GroupCategoryCodeManagement 
{
	public class FetchGroupData : FetchGroupData<FetchGroupDataReq, FetchGroupDataRes>
	{
        public FetchGroupData () { }
    }

	public class FetchGroupData<T,R> : TransformOperationBase<T,R>
		where T : FetchGroupDataReq, new()
		where R : FetchGroupDataRes, new()
	{
		protected override void Execute( T requestParameter, R responseParameter )
		{
            bool groupExistInBank = GroupCategoryCodeDbHelper.CheckIfGroupExistInBank(requestParameter.BankId, requestParameter.GroupId);
            if (!groupExistInBank)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.GroupNotExistInBank);
            }

            GroupCategoryCode group = GroupCategoryCodeDbHelper.FetchGroup(requestParameter.BankId, requestParameter.GroupId);

            if (group == null)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.InvalidGroupId);
            }

            // BankId is taken from the stored group rather than echoed from the request.
            responseParameter.GroupName = group.GroupName;
            responseParameter.AutoSettlementDays = group.AutoSettlementDays;
            responseParameter.BankId = group.BankId;
        }
	}
}
