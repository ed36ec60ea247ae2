using Common.Exceptions;
using Common.Message.LookupMessages;
using Common.Message.SupportTicketMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.SupportTicketManagement
{
    public class SaveSupportTicket : SaveSupportTicket<SaveSupportTicketReq, SaveSupportTicketRes>
    {
    }
    public class SaveSupportTicket<T, R> : TransformOperationBase<T, R>
        where T : SaveSupportTicketReq, new()
        where R : SaveSupportTicketRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // A missing CurrentUserId is turned into 0 before the profile lookup.
            var userProfile = UserProfileDBHelper.GetUserProfile((long)requestParameter.CurrentUserId.GetValueOrDefault(), false);
            // Default lookup for user types that none of the branches below match; only the entity
            // is set.
            FetchLookupReq fetchLookupReq = new FetchLookupReq()
            {
                Entity = LookupEntities.terminals
            };
            // All four merchant user types share the merchant-scoped lookup, and a null
            // MerchantRefId is sent as 0.
            if (userProfile.UserType == Common.Constants.SystemUserType.MerchantUser.ToString() || userProfile.UserType == Common.Constants.SystemUserType.MerchantUserInvoice.ToString() 
                || userProfile.UserType == Common.Constants.SystemUserType.MerchantUserInvoicePortral.ToString() || userProfile.UserType == Common.Constants.SystemUserType.MerchantUserPortal.ToString())
            {
                fetchLookupReq = new FetchLookupReq()
                {
                    Entity = LookupEntities.merchantterminals,
                    MerchantRefId = userProfile.MerchantRefId ?? 0
                };
            }
            else if (userProfile.UserType == Common.Constants.SystemUserType.BranchUser.ToString())
            {
                fetchLookupReq = new FetchLookupReq()
                {
                    Entity = LookupEntities.branchterminals,
                    MerchantBranchId = userProfile.MerchantBranchId.GetValueOrDefault(),
                };
            }
            else if (userProfile.UserType == Common.Constants.SystemUserType.BankOperator.ToString())
            {
                fetchLookupReq = new FetchLookupReq()
                {
                    Entity = LookupEntities.allbanksterminals,
                };
            }


            else if (userProfile.UserType == Common.Constants.SystemUserType.BankUser.ToString())
            {
                fetchLookupReq = new FetchLookupReq()
                {
                    Entity = LookupEntities.bankterminals,
                };
            }

            // BankId is applied after the type-specific request is built, so it is added to
            // whichever lookup was chosen, including the merchant and branch ones.
            if (userProfile.BankId.HasValue)
                fetchLookupReq.BankId = (long)userProfile.BankId;
            var terminals = LookupDBHelper.GetLookup(fetchLookupReq.Entity, fetchLookupReq.BankId, fetchLookupReq.MerchantRefId, fetchLookupReq.MerchantBranchId,
                fetchLookupReq.CountryId, fetchLookupReq.StateId, fetchLookupReq.TerminalTypeId, fetchLookupReq.InvetoryAllowed, fetchLookupReq.SupportChannel, fetchLookupReq.Language, fetchLookupReq.IsSuspend, fetchLookupReq.mVisaBin, fetchLookupReq.IsAggregator);

            // Lookup values are strings, so the terminal node id is compared through ToString; for
            // example, node 57 matches only a lookup entry whose Value is "57".
            if (!terminals.Any(x => x.Value == requestParameter.MerchantRequest.TerminalNodeId.ToString()))
            {
                throw new SOLRANEXBusinessException("This terminal is not related to this merchant");
            }
            // we get merchant refid based on the selected branch
            if (requestParameter.MerchantRequest != null && requestParameter.MerchantRequest.MerchantBranchId.HasValue)
            {
                // If the branch is not found, the MerchantRefId sent by the caller is kept.
                var merchantBranch = MerchantBranchDBHelper.GetMerchantBranch(requestParameter.MerchantRequest.MerchantBranchId.Value);
                if (merchantBranch != null)
                {
                    requestParameter.MerchantRequest.MerchantRefId = merchantBranch.MerchantRefId;
                }
            }

            // Reached only after the terminal check passes; the stored ticket's id comes back from
            // the helper.
            responseParameter.MerchantRequestId = MerchantRequestsDBHelper.SaveMerchantRequest(requestParameter.MerchantRequest);
            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;

        }
    };
}
