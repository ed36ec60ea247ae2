/*
 * Handles a bank-groups request by passing the request's BankId to
 * GroupCategoryCodeDbHelper.FetchAllGroupsByBankId and placing the returned groups on the
 * response's BankGroups.
 */
#region using directives

using Common.Message.GroupCategoryCodeMessages;
using SOLRANEX.DBHelper;
using Framework.Core;
using Common.Exceptions;
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.DBHelper;

#endregion

namespace SOLRANEX.GroupCategoryCodeManagement 
{
	/// <summary>
	/// Non-generic form that binds the generic operation to the concrete FetchBankGroupsReq and
	/// FetchBankGroupsRes message types.
	/// </summary>
	public class FetchBankGroups : FetchBankGroups<FetchBankGroupsReq, FetchBankGroupsRes>
	{
        public FetchBankGroups () { }
    }

	public class FetchBankGroups<T,R> : TransformOperationBase<T,R>
		where T : FetchBankGroupsReq, new()
		where R : FetchBankGroupsRes, new()
	{
		protected override void Execute( T requestParameter, R responseParameter )
		{
            responseParameter.BankGroups = GroupCategoryCodeDbHelper.FetchAllGroupsByBankId(requestParameter.BankId);
        }
	}
}
