/*
 * Looks up the payment settings stored for one group under the current user's bank and copies them
 * onto the response. When a settings record exists, each gateway account (CyberSource, MIGS, MPGS)
 * whose id is set is loaded through its own DB helper, and the flags and values are then copied
 * field by field. When no record is found, the response is left untouched and no exception is
 * raised.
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
	public class FetchGroupAccounts : FetchGroupAccounts<FetchGroupAccountsReq, FetchGroupAccountsRes>
	{
        public FetchGroupAccounts () { }
    }

	public class FetchGroupAccounts<T,R> : TransformOperationBase<T,R>
		where T : FetchGroupAccountsReq, new()
		where R : FetchGroupAccountsRes, new()
	{
		protected override void Execute( T requestParameter, R responseParameter )
		{
            // The bank is taken from the current user's bank id, together with the requested group
            // id.
            GroupCategoryCodeAccounts gcca = GroupCategoryCodeAccountsDbHelper.GetGroupCategoryCodeAccounts(requestParameter.GroupId, (long)requestParameter.CurrentUserBankId);
            if (gcca != null)
            {
                // Null and zero both mean no account is linked, so for example
                // CyberSourceAccountId = 0 leaves CyberSourceAccount unset and skips the lookup.
                if (gcca.CyberSourceAccountId != null && gcca.CyberSourceAccountId != 0)
                {
                    responseParameter.CyberSourceAccount = CyberSourceAccountDBHelper.GetCyberSourceAccount((long)gcca.CyberSourceAccountId);
                }

                if (gcca.MIGSAccountId != null && gcca.MIGSAccountId != 0)
                {
                    responseParameter.MiGSAccount = MiGSAccountDBHelper.GetMiGSAccount((long)gcca.MIGSAccountId);
                }

                if (gcca.MPGSAccountId != null && gcca.MPGSAccountId != 0)
                {
                    responseParameter.MPGSAccount = MPGSAccountDBHelper.GetMPGSAccount((long)gcca.MPGSAccountId);
                }

                // These fields are copied whether or not any gateway account was linked.
                responseParameter.Id = gcca.Id;
                responseParameter.PayLinkEnabled = gcca.PayLinkEnabled;
                responseParameter.EnForce3DS = gcca.EnForce3DS;
                responseParameter.IsTokenized = gcca.IsTokenized;
                responseParameter.TokenizationType = gcca.TokenizationType;
                responseParameter.InvoiceCloudEnable = gcca.InvoiceCloudEnable;
                responseParameter.SettlementCurrency = gcca.SettlementCurrency;
                responseParameter.MomopayEnable = gcca.MomopayEnable;
                responseParameter.NotifyURL = gcca.NotifyURL;

            }
		}
	}
}
