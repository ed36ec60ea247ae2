/*
 * Saves a group's payment-gateway account settings, but only after confirming the group belongs to
 * the requested bank. It loads any stored record for the group, copies stored gateway ids onto the
 * supplied CyberSource, MiGS and MPGS accounts, saves each one, and builds a new group record from
 * the returned ids plus the request's flags. The response receives the id returned by the final
 * save.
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
	public class SaveGroupAccounts : SaveGroupCategoryAcounts<SaveGroupAccountsReq, SaveGroupAccountsRes>
	{
        public SaveGroupAccounts () { }
    }

	/// <summary>
	/// The constraints let subclasses use request and response types derived from
	/// SaveGroupAccountsReq and SaveGroupAccountsRes.
	/// </summary>
	public class SaveGroupCategoryAcounts<T,R> : TransformOperationBase<T,R>
		where T : SaveGroupAccountsReq, new()
		where R : SaveGroupAccountsRes, new()
	{
		protected override void Execute( T requestParameter, R responseParameter )
		{
            // This check runs before any write, so a group outside the bank throws and nothing is
            // saved.
            bool groupExistInBank = GroupCategoryCodeDbHelper.CheckIfGroupExistInBank(requestParameter.BankId, requestParameter.GroupId);
            if (!groupExistInBank)
            {
                throw new SOLRANEXBusinessException(MwServerConstants.GroupNotExistInBank);
            }

            GroupCategoryCodeAccounts grpCodesAcc = new GroupCategoryCodeAccounts();
            grpCodesAcc.GroupId = requestParameter.GroupId;

            // This is null when the group has no stored record yet; the ?. checks below rely on
            // that.
            GroupCategoryCodeAccounts grpCodeAccInfo = GroupCategoryCodeAccountsDbHelper.GetGroupCategoryCodeAccounts(requestParameter.GroupId);

            // When a gateway account is omitted from the request, its id on grpCodesAcc stays at
            // its default value, even if one is stored.
            if (requestParameter.CyberSourceAccount != null)
            {
                // The stored id overrides whatever Id the caller sent, so the save is given the
                // group's existing account row.
                if (grpCodeAccInfo?.CyberSourceAccountId != null)
                    requestParameter.CyberSourceAccount.Id = (long)grpCodeAccInfo.CyberSourceAccountId;

                long csaId = CyberSourceAccountDBHelper.SaveCyberSourceAccount(requestParameter.CyberSourceAccount);
                grpCodesAcc.CyberSourceAccountId = csaId;
            }

            if (requestParameter.MiGSAccount != null)
            {
                if (grpCodeAccInfo?.MIGSAccountId != null)
                    requestParameter.MiGSAccount.Id = (long)grpCodeAccInfo.MIGSAccountId;

                long migId = MiGSAccountDBHelper.SaveMiGSAccount(requestParameter.MiGSAccount);
                grpCodesAcc.MIGSAccountId = migId;
            }

            if (requestParameter.MPGSAccount != null)
            {
                if (grpCodeAccInfo?.MPGSAccountId != null)
                    requestParameter.MPGSAccount.Id = (long)grpCodeAccInfo.MPGSAccountId;

                long mpgsId = MPGSAccountDBHelper.SaveMPGSAccount(requestParameter.MPGSAccount);
                grpCodesAcc.MPGSAccountId = mpgsId;
            }

            // The stored record's Id takes precedence, and the request Id is used only when
            // nothing is stored for the group.
            if (grpCodeAccInfo != null)
                grpCodesAcc.Id = grpCodeAccInfo.Id;
            else
                grpCodesAcc.Id = requestParameter.Id;
            grpCodesAcc.PayLinkEnabled = requestParameter.PayLinkEnabled;
            grpCodesAcc.EnForce3DS = requestParameter.EnForce3DS;
            grpCodesAcc.IsTokenized = requestParameter.IsTokenized;
            grpCodesAcc.TokenizationType = requestParameter.TokenizationType;
            grpCodesAcc.InvoiceCloudEnable = requestParameter.InvoiceCloudEnable;
            grpCodesAcc.SettlementCurrency = requestParameter.SettlementCurrency;
            grpCodesAcc.MomopayEnable = requestParameter.MomopayEnable;
            grpCodesAcc.NotifyURL = requestParameter.NotifyURL;

            responseParameter.Id = GroupCategoryCodeAccountsDbHelper.SaveGroupCategoryCode(grpCodesAcc);
        }
	}
}
