/*
 * Creates or updates a group record for a bank and returns its id. A GroupId of zero or less is
 * treated as a new group, whose name must not already be used in that bank; an existing group is
 * saved without the name check.
 */
#region using directives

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
	public class SaveGroup : SaveGroup<SaveGroupReq, SaveGroupRes>
	{
        public SaveGroup () { }
    }

	public class SaveGroup<T,R> : TransformOperationBase<T,R>
		where T : SaveGroupReq, new()
		where R : SaveGroupRes, new()
	{
		protected override void Execute( T requestParameter, R responseParameter )
		{
            if(requestParameter.GroupId <= 0)
            {
                // A null or zero result means the name is free; any other id means another group
                // in this bank already uses it.
                long? groupId = GroupCategoryCodeDbHelper.CheckIfGroupNameExist(requestParameter.BankId, requestParameter.GroupName);
                if (groupId != null && groupId != 0)
                {
                    throw new SOLRANEXBusinessException(MwServerConstants.GroupNameAlreadyExist);
                }
            }
            
            GroupCategoryCode groupCategoryCode = new GroupCategoryCode()
            {
                Id = requestParameter.GroupId,
                GroupName = requestParameter.GroupName,
                BankId = requestParameter.BankId,
                AutoSettlementDays = requestParameter.AutoSettlementDays,
            };

            // The response Id is whatever the helper returns, and Success is set only if the save
            // returns without throwing.
            responseParameter.Id = GroupCategoryCodeDbHelper.SaveGroupCategoryCode(groupCategoryCode);

            responseParameter.Success = SuccessEnum.Success;
        }
	}
}
