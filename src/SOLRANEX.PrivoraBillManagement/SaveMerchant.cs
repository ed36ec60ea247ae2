/*
 * Lets an aggregator merchant request a new sub-merchant. The merchant is not created here. The
 * code builds a merchant-module create request and stores it, serialized to JSON, as a waiting
 * approval-pipeline entry. ValidateRequest rejects missing fields first. BeforeExecute then loads
 * the calling merchant into the requestMerchant field. Execute reads that field, so it depends on
 * BeforeExecute having run before it. Execute checks the caller, fills the request from the
 * incoming fields and fixed defaults, and reports through the response whether the pipeline entry
 * was saved.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Common.Message.PrivoraBillMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using SOLRANEX.MerchantManagement;
using SOLRANEX.Security;
using SOLRANEX.PrivoraBillManagement;
using System;
using System.Linq;
using System.Web;

namespace SOLRANEX.PrivoraBillManagement
{
    /// <summary>
    /// Generic over request and response types constrained to the PrivoraBill SaveMerchantReq and
    /// SaveMerchantRes messages, so derived message types can reuse the same flow.
    /// </summary>
    public class SaveMerchant<T, R> : PrivoraBillOperationBase<T, R>
        where T : Common.Message.PrivoraBillMessages.SaveMerchantReq, new()
        where R : Common.Message.PrivoraBillMessages.SaveMerchantRes, new()
    {
        public override bool AllowAnonymous { get { return true; } }
        /// <summary>
        /// The calling aggregator merchant. It is null until BeforeExecute loads it; Execute reads
        /// its IsAggregator, BankId and MerchantRefId.
        /// </summary>
        private Common.DbPropertyLayer.Merchant requestMerchant = null;

        /// <summary>
        /// Checks run in a fixed order and the first failure throws, so only one missing field is
        /// reported per call. Whitespace-only strings count as missing.
        /// </summary>
        protected override void ValidateRequest(T requestParameter)
        {
            if (string.IsNullOrWhiteSpace(requestParameter.FullName))
            {
                throw new SOLRANEXSystemException(MwServerConstants.FullName);
            }

            if (string.IsNullOrWhiteSpace(requestParameter.MerchantName))
            {
                throw new SOLRANEXSystemException(MwServerConstants.MerchantName);
            }

            // Ids must be strictly positive, so zero (an unset numeric field) is rejected along
            // with negative values.
            if (requestParameter.CategoryCodeId<=0)
            {
                throw new SOLRANEXSystemException(MwServerConstants.MerchantCategoryCode);
            }

            if (requestParameter.StateId <= 0)
            {
                throw new SOLRANEXSystemException(MwServerConstants.CityId);
            }

            if (string.IsNullOrWhiteSpace(requestParameter.Address1))
            {
                throw new SOLRANEXSystemException(MwServerConstants.Address);
            }

            if (string.IsNullOrWhiteSpace(requestParameter.ContactPersonPhone))
            {
                throw new SOLRANEXSystemException(MwServerConstants.MobileNumber);
            }
            
            if (string.IsNullOrWhiteSpace(requestParameter.BankAccName))
            {
                throw new SOLRANEXSystemException(MwServerConstants.BankAccount);
            }

            if (string.IsNullOrWhiteSpace(requestParameter.UserName))
            {
                throw new SOLRANEXSystemException(MwServerConstants.BankAccount);
            }
        }

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            // Looks the caller up by the request's MerchantId, converted to decimal for the
            // helper.
            requestMerchant = MerchantDBHelper.GetMerchantByMerchantId(((decimal)requestParameter.MerchantId), false);
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Only a merchant flagged as an aggregator may register sub-merchants; any other
            // caller gets NotAggregator.
            if (!requestMerchant.IsAggregator)
            {
                throw new SOLRANEXException(MwServerConstants.NotAggregator);
            }

            // The aggregator must have at least one user profile. A null or empty list is treated
            // as an invalid merchant, and the first user becomes the pipeline maker below.
            var usersList = UserProfileDBHelper.GetMerchantUserProfiles(requestMerchant.MerchantRefId);
            if(usersList==null || !usersList.Any())
            {
                throw new SOLRANEXException(MwServerConstants.InvalidMerchant);
            }

            // Merchant and settlement objects are created up front so the property assignments
            // below have objects to write into.
            Common.Message.MerchantMessages.SaveMerchantReq request = new Common.Message.MerchantMessages.SaveMerchantReq()
            {
                Merchant = new Common.DbPropertyLayer.Merchant(),
                MerchantSettlementData= new Common.DbPropertyLayer.MerchantSettlement()
            };

            // The new merchant id comes from running the GetNewMerchantId operation in-process,
            // scoped to the aggregator's bank; a null BankId becomes 0.
            GetNewMerchantId getNewMerchantId = new GetNewMerchantId { AllowAnonymous = true };
            var merchantIdResponse= getNewMerchantId.ExecuteOperation(new Common.Message.MerchantMessages.GetNewMerchantIdReq() { BankId=(requestMerchant.BankId.GetValueOrDefault())});

            request.Merchant.MerchantId = merchantIdResponse.MerchantId;
            // The ref id is left at 0; no merchant record is written by this operation.
            request.Merchant.MerchantRefId = 0;
            request.Merchant.BankId = requestMerchant.BankId.GetValueOrDefault();
            request.MerchantUserFullName = requestParameter.FullName;
            request.Merchant.MerchantName = requestParameter.MerchantName;
            request.Merchant.CategoryCodeId = requestParameter.CategoryCodeId;
            request.Merchant.StateId = requestParameter.StateId;
            // CountryId is not sent by the client. It is taken from the cached state list entry
            // whose Id matches the validated StateId.
            request.Merchant.CountryId = Framework.Manager.CacheManager.Instance.StateList.FirstOrDefault(x => x.Id == requestParameter.StateId).CountryId;
            request.Merchant.Address1 = requestParameter.Address1;
            request.Merchant.ContactPersonPhone = requestParameter.ContactPersonPhone;
            // The remaining fields are fixed defaults rather than request data: an empty notify
            // key and terms, all channel flags on, settlement account type 1 and notification
            // method 1.
            request.Merchant.NotifySecretKey = string.Empty;
            request.MerchantUserName = requestParameter.UserName;
            request.MerchantSettlementData.SettBankAccName = requestParameter.BankAccName;
            request.MerchantSettlementData.SettBankAccNumber = RC4DataEncryption.EncryptData(requestParameter.BankAccName);
            request.MerchantSettlementData.SettlementAccountType = 1;
            request.Merchant.TermsAndConditions = string.Empty;
            request.Merchant.IsTerminalsActive = true;
            request.Merchant.IsMobileSDK = true;
            request.Merchant.IsMerchantApp = true;
            request.Merchant.IsPayLink = true;
            request.Merchant.IsInvoiceCloud = true;
            request.MerchantNotificationMethod = 1;
            request.MerchantUserEmail = requestParameter.Email;
            // Links the new merchant to the calling aggregator through the aggregator's
            // MerchantRefId.
            request.Merchant.AggregatorId = requestMerchant.MerchantRefId;
            request.MerchantMDRExpTemplate = new System.Collections.Generic.List<Common.DbPropertyLayer.MerchantMDRExpTemplate>();

            // The whole request is serialized into the pipeline row as Waiting, with the Create
            // action and the Merchant operation type. The maker is the aggregator's first user, or
            // 0 if none is found.
            var approvalPipeLineId = ApprovalPipelineDBHelper.SaveApprovalPipeline(new Common.DbPropertyLayer.ApprovalPipeline()
            {
                BankId = requestMerchant.BankId.GetValueOrDefault(),
                MakerId = usersList.FirstOrDefault() != null ? usersList.FirstOrDefault().UserId : 0,
                SerializedRequest = JsonConvert.SerializeObject(request),
                Status = (int)PipelineStatus.Waiting,
                ActionType = (int)PipelineActions.Create,
                CreationDate = DateTime.Now,
                OperationType = (int)PipelineOperations.Merchant
            });
            // A positive id means the entry was stored. Otherwise the outcome is reported as
            // Failure in the response rather than thrown.
            if (approvalPipeLineId > 0)
            {
                responseParameter.Success = SuccessEnum.Success;
                responseParameter.Message = "Merchant Register Request Sent Successfully";
            }
            else
            {
                responseParameter.Success = SuccessEnum.Failure;
                responseParameter.Message = "Merchant Register Request not sent.";
            }
        }
    }
}
