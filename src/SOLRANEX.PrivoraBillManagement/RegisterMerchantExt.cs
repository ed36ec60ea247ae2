/*
 * Accepts an anonymous merchant registration and queues it for approval instead of creating the
 * merchant. Request fields are checked for presence and email format. The named maker user and the
 * category and state ids are then checked against stored data, and the maker is kept in a field
 * for Execute. Execute builds a full merchant save request with a newly issued merchant id, fixed
 * feature flags and encrypted gateway credentials, serializes it into an approval pipeline entry
 * with Waiting status, and reports the new pipeline id.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Mail;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Definitions;
using Common.Exceptions;
using Common.Message.Framework;
using Common.Message.MerchantMessages;
using Common.Message.PrivoraBillMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using Framework.Message;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using SOLRANEX.MerchantManagement;
using SOLRANEX.Security;
using SOLRANEX.Utilities;

namespace SOLRANEX.PrivoraBillManagement
{

    public class RegisterMerchant : RegisterMerchant<RegisterMerchantReq, RegisterMerchantRes>
    {

    }

    public class RegisterMerchant<T, R> : PrivoraBillExtBase<T, R>
        where T : RegisterMerchantReq, new()
        where R : RegisterMerchantRes, new()
    {
        /// <summary>
        /// Set by BeforeExecute and read by Execute for the bank id and maker id; Execute assumes
        /// it is already loaded and not deleted.
        /// </summary>
        private UserProfile makerUser = null;
        /*
         ##### Properties#####
        */
        public override bool AllowAnonymous
        {
            // Anonymous callers may run this operation; the request's maker user name, checked in
            // BeforeExecute, decides which bank and maker the registration is filed under.
            get { return true; }
        }

        #region Protected Methods

        protected override void ValidateRequest(T requestParameter)
        {

            // Checks run in order and throw on the first missing or invalid field, so only one
            // problem is reported per call.
            if (string.IsNullOrWhiteSpace(requestParameter.MakerUserName))
            {
                throw new SOLRANEXSystemException(MwServerConstants.MakerUserName);
            }
            if (string.IsNullOrWhiteSpace(requestParameter.FullName))
            {
                throw new SOLRANEXSystemException(MwServerConstants.FullName);
            }
            if (string.IsNullOrWhiteSpace(requestParameter.MerchantName))
            {
                throw new SOLRANEXSystemException(MwServerConstants.MerchantName);
            }
            if (requestParameter.CategoryCodeId <= 0)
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
                throw new SOLRANEXSystemException(MwServerConstants.BankAccount); //UserName Missing
            }
            if (string.IsNullOrWhiteSpace(requestParameter.Email))
            {
                throw new SOLRANEXSystemException("Email Address in not valid");
            }
            // A non-blank address can still fail here when MailAddress cannot parse it, and it
            // gets the same message as a blank one.
            if (!IsEmailValid(requestParameter.Email))
            {
                throw new SOLRANEXSystemException("Email Address in not valid");
            }
        }

        #endregion

        #region Protected Methods

        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
            // A deleted maker is treated exactly like a missing one, so both give the same error.
            makerUser = UserProfileDBHelper.GetUserProfileByUserName(requestParameter.MakerUserName);
            if (makerUser == null)
            {
                throw new SOLRANEXSystemException("Maker User not found.");
            }
            else
            {
                if (makerUser.IsDeleted)
                {
                    throw new SOLRANEXSystemException("Maker User not found.");
                }
            }

            // Both ids must exist in the cached lists; Execute relies on the state check when it
            // reads the state's country without a null check.
            if (!CacheManager.Instance.MerchantCategoryCodeList.Any(x => x.Id == requestParameter.CategoryCodeId))
            {
                throw new SOLRANEXSystemException("CategoryCodeId is not valid.");
            }
            if (!CacheManager.Instance.StateList.Any(x => x.Id == requestParameter.StateId))
            {
                throw new SOLRANEXSystemException("StateId is not valid.");
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {

            Common.Message.MerchantMessages.SaveMerchantReq merchantRequest = new Common.Message.MerchantMessages.SaveMerchantReq
            {

                Merchant = new Merchant(),
                MerchantSettlementData = new MerchantSettlement()
            };


            GetNewMerchantId objNewMerchantId = new GetNewMerchantId();
            objNewMerchantId.AllowAnonymous = true;
            // The merchant id comes from a nested GetNewMerchantId operation for the maker's bank,
            // which is marked anonymous before it runs inside this anonymous call.
            GetNewMerchantIdRes merchantIdRes = objNewMerchantId.ExecuteOperation(new GetNewMerchantIdReq { BankId = makerUser.BankId.GetValueOrDefault() });
            merchantRequest.Merchant.MerchantId = merchantIdRes.MerchantId;
            // MerchantRefId is 0 because no merchant row is created by this operation.
            merchantRequest.Merchant.MerchantRefId = 0;
            merchantRequest.Merchant.BankId = makerUser.BankId.GetValueOrDefault();
            merchantRequest.MerchantUserFullName = requestParameter.FullName;
            merchantRequest.Merchant.MerchantName = requestParameter.MerchantName;
            merchantRequest.Merchant.CategoryCodeId = requestParameter.CategoryCodeId;
            merchantRequest.Merchant.StateId = requestParameter.StateId;
            // Country is taken from the cached state record, which BeforeExecute has already shown
            // to exist.
            merchantRequest.Merchant.CountryId = CacheManager.Instance.StateList.FirstOrDefault(x => x.Id == requestParameter.StateId).CountryId;
            merchantRequest.Merchant.Address1 = requestParameter.Address1;
            merchantRequest.Merchant.ContactPersonPhone = requestParameter.ContactPersonPhone;
            merchantRequest.Merchant.NotifySecretKey = string.Empty;
            merchantRequest.MerchantUserName = requestParameter.UserName;
            merchantRequest.MerchantSettlementData.SettBankAccName = requestParameter.BankAccName;
            merchantRequest.MerchantSettlementData.SettBankAccNumber = RC4DataEncryption.EncryptData(requestParameter.BankAccName);
            merchantRequest.MerchantSettlementData.SettlementAccountType = (int)AccountTypeEnum.Savings;
            merchantRequest.Merchant.TermsAndConditions = string.Empty;
            merchantRequest.MerchantMDRExpTemplate = new List<MerchantMDRExpTemplate>();

            // Every self-registered merchant gets terminals, mobile SDK, merchant app, pay link
            // and invoice features switched on.
            merchantRequest.Merchant.IsTerminalsActive = true;
            merchantRequest.Merchant.IsMobileSDK = true;
            merchantRequest.Merchant.IsMerchantApp = true;
            merchantRequest.Merchant.IsPayLink = true;
            merchantRequest.Merchant.IsInvoiceCloud = true;

            // Sub-merchants are attached to the merchant whose MerchantId is read from the
            // MerchantId app setting; that merchant's MerchantRefId becomes the AggregatorId.
            if (requestParameter.IsSubMerchant)
            {
                string allerioMerchantId = ConfigurationManager.AppSettings["MerchantId"];
                var allerioMerchant = MerchantDBHelper.GetMerchantByMerchantId(Convert.ToDecimal(allerioMerchantId), false);
                merchantRequest.Merchant.AggregatorId = allerioMerchant.MerchantRefId;
            }
            merchantRequest.MerchantUserEmail = requestParameter.Email;
            merchantRequest.MerchantNotificationMethod = (int)UserNotificationType.Default;
            merchantRequest.Merchant.IsMIGS = true;
            // Gateway credential fields are RC4-encrypted before they go into the request, so the
            // serialized pipeline entry holds only their encrypted values.
            merchantRequest.MerchantMiGSAccount = new List<MiGSAccountVM>
            {
                new MiGSAccountVM()
                {
                    AMAMerchantId = RC4DataEncryption.EncryptData("<MIGS_MERCHANT_ID>"),
                    AMAUser = RC4DataEncryption.EncryptData("<MIGS_USER>"),
                    AMAPassword = RC4DataEncryption.EncryptData("<MIGS_PASSWORD>"),
                    AMAAccessCode = RC4DataEncryption.EncryptData("<MIGS_ACCESS_CODE>"),
                    AMASecretHashKey = RC4DataEncryption.EncryptData("<MIGS_SECRET_HASH_KEY>")
                }
            };

            merchantRequest.Merchant.IsCyberSource = true;
            merchantRequest.MerchantCyberSourceAccount = new List<CyberSourceAccountVM>
            {
                new CyberSourceAccountVM()
                {
                   KeyId = RC4DataEncryption.EncryptData("<CYBERSOURCE_KEY_ID>"),
                   MerchantId = RC4DataEncryption.EncryptData("<CYBERSOURCE_MERCHANT_ID>"),
                   SecretKey = RC4DataEncryption.EncryptData("<CYBERSOURCE_SECRET_KEY>")
                }
            };



            // The save request is stored as JSON in the pipeline with Create action and Waiting
            // status, stamped with local time; the merchant itself is not saved by this method.
            long PipelineId = ApprovalPipelineDBHelper.SaveApprovalPipeline(
                    new ApprovalPipeline()
                    {
                        BankId = makerUser.BankId.GetValueOrDefault()
                        ,
                        MakerId = makerUser != null ? makerUser.UserId : 0
                        ,
                        SerializedRequest = JsonConvert.SerializeObject(merchantRequest)
                        ,
                        Status = (int)PipelineStatus.Waiting
                        ,
                        ActionType = (int)PipelineActions.Create
                        ,
                        CreationDate = DateTime.Now
                        ,
                        OperationType = (int)PipelineOperations.Merchant
                    });

            // A positive id means the entry was stored; otherwise only Success is set to false,
            // with no message or id returned.
            if (PipelineId > 0)
            {
                responseParameter.Success = true;
                responseParameter.Message = "Merchant Register Request Sent Successfully";
                responseParameter.PipelineId = PipelineId;
            }
            else
            {
                responseParameter.Success = false;

            }

        }

        #endregion

        #region "Additional Methods"
        /// <summary>
        /// Returns false for null or blank input and for any address that MailAddress rejects with
        /// FormatException; the parsed object is used only to trigger that check.
        /// </summary>
        public bool IsEmailValid(string emailaddress)
        {
            if (!string.IsNullOrWhiteSpace(emailaddress))
            {
                try
                {
                    MailAddress m = new MailAddress(emailaddress);
                    return true;
                }
                catch (FormatException)
                {
                    return false;
                }
            }
            return false;
        }
        #endregion
    }
}
