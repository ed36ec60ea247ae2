/*
 * Builds the read-only view of one approval-pipeline item. Execute loads the pipeline record, runs
 * CheckUserPermissionForApproval and a maker/viewer type check, and then branches on the operation
 * type (merchant, user or transaction). Each branch rebuilds the maker's original request from its
 * serialized JSON and produces the field-change audit list. It also sets a lock flag when another
 * pipeline record is open for the same entity, and sets a display label for that entity. The Map*
 * helpers turn a legacy merchant request into the current request shape when the stored JSON no
 * longer deserializes as a current one.
 */
using Common.Constants;
using Common.Constants.Resources;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.ApprovalPipelineMessages;
using Common.Message.MerchantMessages;
using Common.Message.TransactionMessages;
using Common.Message.UserMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Definitions.Transform;
using SOLRANEX.DBHelper;
using SOLRANEX.MerchantManagement;
using SOLRANEX.TransactionManagement;
using SOLRANEX.UserManagement;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using SaveMerchant = SOLRANEX.MerchantManagement.SaveMerchant;
using UserTypes = Common.Constants.SystemUserType;

namespace SOLRANEX.ApprovalPipelineManagement
{
    /// <summary>
    /// Transform operation that fills a FetchApprovalPipelineRes with a pipeline record, its child
    /// id, the maker's name, the audit list, the lock flag and the destination label.
    /// </summary>
    public class FetchApprovalPipeline<T, R> : TransformOperationBase<T, R>
        where T : FetchApprovalPipelineReq, new()
        where R : FetchApprovalPipelineRes, new()
    {
        /// <summary>
        /// A missing pipeline is not an error: the response then carries a null Pipeline and is
        /// still marked as a success at the end.
        /// </summary>
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The lookup is scoped by both pipeline id and bank id, so an id that belongs to
            // another bank comes back the same as one that does not exist.
            ApprovalPipeline requestPipeline = ApprovalPipelineDBHelper.GetApprovalPipeline(requestParameter.PipelineId, requestParameter.BankId);
            responseParameter.Pipeline = requestPipeline;
            if (requestPipeline != null)
            {
                // The permission check runs before any child, maker or audit data is loaded, so an
                // unauthorized caller gets the exception and no details are read.
                CheckUserPermissionForApproval(requestParameter, requestPipeline);
                responseParameter.ChildId = ApprovalPipelineDBHelper.GetChildId(requestPipeline.Id);
                // The maker profile is used both for the type check below and for MakerFullName;
                // if it is not found, both are skipped and the fetch goes on.
                var maker = UserProfileDBHelper.GetUserProfile(requestPipeline.MakerId, true);
                if (maker != null)
                {
                    // The type rule is skipped when profile is null or when the viewer is the
                    // maker, so makers can always view their own items here.
                    if (profile != null && profile.UserId != requestPipeline.MakerId)
                    {
                        // The condition splits makers into a merchant-side group (Merchant,
                        // AggregatorMerchantAdmin, AggregatorAccountAdmin) and everyone else. A
                        // BankAggregatorApprover may view only items made by the merchant-side
                        // group, and every other viewer type may view only items from the rest.
                        // For example, an Approver viewing an item made by a Merchant matches the
                        // second clause and is rejected.
                        if ((profile.UserType == UserTypes.BankAggregatorApprover.ToString())
                            && (maker.UserType != UserTypes.Merchant.ToString()
                            && maker.UserType != UserTypes.AggregatorMerchantAdmin.ToString() &&
                            maker.UserType != UserTypes.Merchant.ToString()
                            && maker.UserType != UserTypes.AggregatorAccountAdmin.ToString())
                            || (profile.UserType != UserTypes.BankAggregatorApprover.ToString()
                            && (maker.UserType == UserTypes.Merchant.ToString() ||
                            maker.UserType == UserTypes.AggregatorMerchantAdmin.ToString()
                            || maker.UserType == UserTypes.Merchant.ToString()
                            || maker.UserType == UserTypes.AggregatorAccountAdmin.ToString())))
                        {
                            throw new SOLRANEXNotAuthorizedException("Not Authorized Approval Module Access");
                        }
                    }
                    responseParameter.MakerFullName = maker.FullName;
                }
                // Stays null unless a branch below builds it, and a null list leaves the
                // response's DataAuditList untouched.
                List<DataAudit> DataAuditList = null;

                // Merchant items: rebuild the SaveMerchantReq, build its audit list, check for a
                // competing pipeline record and label the merchant.
                if (responseParameter.Pipeline.OperationType == (int)PipelineOperations.Merchant)
                {
                    var saveMerchantReq = new SaveMerchantReq();
                    // The stored JSON is first read in the current request shape. If that throws,
                    // it is read again in the legacy SaveMerchantOldReq shape and converted field
                    // by field.
                    try
                    {
                        saveMerchantReq = Newtonsoft.Json.JsonConvert.DeserializeObject<SaveMerchantReq>(requestPipeline.SerializedRequest);
                    }
                    catch (Exception)
                    {
                        // An exception from this second read is not caught and ends the fetch. If
                        // the result is null, saveMerchantReq stays the empty instance created
                        // above.
                        var oldReq = Newtonsoft.Json.JsonConvert.DeserializeObject<SaveMerchantOldReq>(requestPipeline.SerializedRequest);
                        if (oldReq != null)
                        {
                            // The merchant is mapped first because the three account mappers read
                            // BankId and MerchantRefId from the same legacy merchant.
                            MapOldMerchantToMerchant(saveMerchantReq, oldReq);

                            MapOldCyberSourceToCyberSource(oldReq, saveMerchantReq);

                            MapOldMiGSToMiGS(oldReq, saveMerchantReq);

                            MapOldMPGSToMPGS(oldReq, saveMerchantReq);

                            // The remaining sections share a layout between the legacy and current
                            // shapes, so they are assigned directly.
                            saveMerchantReq.MerchantWalletAccount = oldReq.MerchantWalletAccount;
                            saveMerchantReq.MerchantmVisaAccount = oldReq.MerchantmVisaAccount;
                            saveMerchantReq.MerchantMasterPassAccount = oldReq.MerchantMasterPassAccount;
                            saveMerchantReq.MerchantTransactionLimit = oldReq.MerchantTransactionLimit;
                            saveMerchantReq.MerchantSettlementData = oldReq.MerchantSettlementData;
                            saveMerchantReq.MerchantAggregatorAccount = oldReq.MerchantAggregatorAccount;
                            saveMerchantReq.MerchantMDRListData = oldReq.MerchantMDRListData;
                            saveMerchantReq.MerchantUserFullName = oldReq.MerchantUserFullName;
                            saveMerchantReq.MerchantUserName = oldReq.MerchantUserName;
                            saveMerchantReq.MerchantUserEmail = oldReq.MerchantUserEmail;
                            saveMerchantReq.MerchantNotificationMethod = oldReq.MerchantNotificationMethod;
                            saveMerchantReq.MerchantMDRExpTemplate = oldReq.MerchantMDRExpTemplate;
                            saveMerchantReq.MerchantMDRExceptional = oldReq.MerchantMDRExceptional;
                            saveMerchantReq.MaxBalanceLimit = oldReq.MaxBalanceLimit;
                            saveMerchantReq.MerchantDocuments = oldReq.MerchantDocuments;
                            saveMerchantReq.BulkMerchantMasterId = oldReq.BulkMerchantMasterId;
                            saveMerchantReq.TouchPointAccount = oldReq.TouchPointAccount;
                            saveMerchantReq.UPGAccountData = oldReq.UPGAccountData;
                            saveMerchantReq.EPGAccount = oldReq.EPGAccount;
                            saveMerchantReq.CreatedUserID = oldReq.CreatedUserID;
                        }
                    }
                    var save = new SaveMerchant();
                    // After either deserialization path, a logo file still present at LogoPath
                    // replaces the logo bytes with the file's current contents.
                    if (!string.IsNullOrWhiteSpace(saveMerchantReq.LogoPath) && File.Exists(saveMerchantReq.LogoPath))
                    {
                        saveMerchantReq.Merchant.Logo = File.ReadAllBytes(saveMerchantReq.LogoPath);
                    }
                    // Approved items show the audit snapshot stored with the record, because the
                    // live data has already been changed by the approval. Items in any other
                    // status get a fresh comparison against the current data.
                    if (responseParameter.Pipeline.Status == (int)ApprovalPipelineStatus.Approve)
                    {
                        DataAuditList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<DataAudit>>(requestPipeline.OldDataUpdateSerialized);
                    }
                    else
                    {
                        // The action type is set on the SaveMerchant instance before the two audit
                        // calls, which then run on that same instance.
                        save.PipelineAction = (PipelineActions)responseParameter.Pipeline.ActionType;
                        save.FillCurrentDataForAudit(saveMerchantReq);
                        // profile.BankId is passed along with the localization flag from the
                        // request.
                        DataAuditList = save.GetChangingForAudit(saveMerchantReq, requestParameter.NotAllowLocalization, profile.BankId);
                        // The logo's audit entry carries raw bytes, so both sides are replaced
                        // with displayable data URIs.
                        var logoAuditItem = DataAuditList.FirstOrDefault(s => s.FieldName == DataAuditFields.Merchant_Logo.ToString());
                        if (logoAuditItem != null)
                        {
                            if (saveMerchantReq.Merchant.Logo != null)
                            {
                                // Produces text of the form "data:image/gif;base64," followed by
                                // the Base64 of the bytes; a three-byte logo, for example, becomes
                                // four Base64 characters after the prefix.
                                logoAuditItem.FieldNewValue = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(saveMerchantReq.Merchant.Logo));
                            }
                            // merchantForAudit is the snapshot filled by FillCurrentDataForAudit;
                            // if it is null or has no logo, the old value is left as computed.
                            if (save.merchantForAudit != null && save.merchantForAudit.Logo != null)
                            {
                                logoAuditItem.FieldOldValue = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(save.merchantForAudit.Logo));
                            }
                            // Drops every entry whose field name starts with Merchant.Logo[,
                            // leaving the single logo entry with the encoded images. This only
                            // happens when that logo entry exists.
                            DataAuditList = DataAuditList.Where(s => !s.FieldName.StartsWith("Merchant.Logo[")).ToList();
                        }
                    }

                    // Only updates and deletes target an existing merchant, so only they are
                    // checked for a competing pipeline record; adds skip the check.
                    if (responseParameter.Pipeline.ActionType == (int)PipelineActionType.Update || responseParameter.Pipeline.ActionType == (int)PipelineActionType.Delete)
                    {
                        // Searches by the merchant's ref id as the magic field, with a null BankId
                        // treated as 0.
                        var ChildIdRecord = ApprovalPipelineDBHelper.GetApprovalPipelineByMagicField(saveMerchantReq.Merchant.MerchantRefId.ToString(), saveMerchantReq.Merchant.BankId ?? 0, (int)PipelineOperations.Merchant);
                        // Locked only when the record found is a different pipeline item. For
                        // example, if this item has Id 10, a found record with Id 12 gives true,
                        // while a found record with Id 10 or no record gives false.
                        responseParameter.IsLockForPipelineApproval = ChildIdRecord != null && ChildIdRecord.Id != requestPipeline.Id;
                    }

                    // MagicField holds the merchant ref id. If it is blank or not an integer,
                    // Destination is left unset.
                    if (!string.IsNullOrWhiteSpace(requestPipeline.MagicField))
                    {
                        int magicFieldMerchantRefId = 0;
                        if (int.TryParse(requestPipeline.MagicField, out magicFieldMerchantRefId))
                        {
                            var magicFieldMerchant = MerchantDBHelper.GetMerchant(magicFieldMerchantRefId, true);
                            if (magicFieldMerchant != null)
                            {
                                // The label is "MerchantId-MerchantName", for example "M100-Shop".
                                responseParameter.Destination = string.Format("{0}-{1}", magicFieldMerchant.MerchantId, magicFieldMerchant.MerchantName);
                            }
                        }
                    }
                }
                else if (responseParameter.Pipeline.OperationType == (int)PipelineOperations.User)
                {
                    // Adds have no existing user to compete for, so this path sets no lock flag.
                    if (responseParameter.Pipeline.ActionType == (int)PipelineActionType.Add)
                    {
                        var RegisterUserReq = Newtonsoft.Json.JsonConvert.DeserializeObject<RegisterUserReq>(requestPipeline.SerializedRequest);
                        var RegisterUser = new RegisterUser();
                        if (responseParameter.Pipeline.Status == (int)ApprovalPipelineStatus.Approve)
                        {
                            DataAuditList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<DataAudit>>(requestPipeline.OldDataUpdateSerialized);
                        }
                        else
                        {
                            // FillPipelineData is called before the audit calls on the register
                            // and update paths, but not on the SaveUser path below.
                            RegisterUser.FillPipelineData(RegisterUserReq);
                            RegisterUser.PipelineAction = (PipelineActions)responseParameter.Pipeline.ActionType;
                            RegisterUser.FillCurrentDataForAudit(RegisterUserReq);
                            DataAuditList = RegisterUser.GetChangingForAudit(RegisterUserReq, requestParameter.NotAllowLocalization);
                        }
                    }
                    else if (responseParameter.Pipeline.ActionType == (int)PipelineActionType.Update)
                    {
                        var UpdateUserReq = Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateUserReq>(requestPipeline.SerializedRequest);
                        var UpdateUser = new UpdateUser();
                        if (responseParameter.Pipeline.Status == (int)ApprovalPipelineStatus.Approve)
                        {
                            DataAuditList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<DataAudit>>(requestPipeline.OldDataUpdateSerialized);
                        }
                        else
                        {
                            UpdateUser.FillPipelineData(UpdateUserReq);
                            UpdateUser.PipelineAction = (PipelineActions)responseParameter.Pipeline.ActionType;
                            UpdateUser.FillCurrentDataForAudit(UpdateUserReq);
                            DataAuditList = UpdateUser.GetChangingForAudit(UpdateUserReq, requestParameter.NotAllowLocalization);
                        }
                        // The lock search uses the user id from the request as the magic field,
                        // with a null BankId treated as 0.
                        var ChildIdRecord = ApprovalPipelineDBHelper.GetApprovalPipelineByMagicField(UpdateUserReq.UserId.ToString(), UpdateUserReq.BankId ?? 0, (int)PipelineOperations.User);
                        responseParameter.IsLockForPipelineApproval = ChildIdRecord != null && ChildIdRecord.Id != requestPipeline.Id;
                    }
                    else
                    {
                        var SaveUserReq = Newtonsoft.Json.JsonConvert.DeserializeObject<SaveUserReq>(requestPipeline.SerializedRequest);
                        var SaveUser = new SaveUser();
                        if (responseParameter.Pipeline.Status == (int)ApprovalPipelineStatus.Approve)
                        {
                            DataAuditList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<DataAudit>>(requestPipeline.OldDataUpdateSerialized);
                        }
                        else
                        {
                            SaveUser.PipelineAction = (PipelineActions)responseParameter.Pipeline.ActionType;
                            SaveUser.FillCurrentDataForAudit(SaveUserReq);
                            DataAuditList = SaveUser.GetChangingForAudit(SaveUserReq, requestParameter.NotAllowLocalization);
                        }
                        // Here the user id and bank id come from the nested User object of the
                        // SaveUserReq.
                        var ChildIdRecord = ApprovalPipelineDBHelper.GetApprovalPipelineByMagicField(SaveUserReq.User.UserId.ToString(), SaveUserReq.User.BankId ?? 0, (int)PipelineOperations.User);
                        responseParameter.IsLockForPipelineApproval = ChildIdRecord != null && ChildIdRecord.Id != requestPipeline.Id;
                    }

                    // MagicField holds the user id; the label becomes "UserId-UserName" when that
                    // user is found.
                    if (!string.IsNullOrWhiteSpace(requestPipeline.MagicField))
                    {
                        int magicFieldUserId = 0;
                        if (int.TryParse(requestPipeline.MagicField, out magicFieldUserId))
                        {
                            var magicFieldUser = UserProfileDBHelper.GetUserProfile(magicFieldUserId, true);
                            if (magicFieldUser != null)
                            {
                                responseParameter.Destination = string.Format("{0}-{1}", magicFieldUser.UserId, magicFieldUser.UserName);
                            }
                        }
                    }
                }
                else if (responseParameter.Pipeline.OperationType == (int)PipelineOperations.Transaction)
                {
                    var DebitCreditTransactionReq = Newtonsoft.Json.JsonConvert.DeserializeObject<DebitCreditTransactionReq>(requestPipeline.SerializedRequest);
                    var DebitCreditTransaction = new DebitCreditTransaction();
                    if (responseParameter.Pipeline.Status == (int)ApprovalPipelineStatus.Approve)
                    {
                        DataAuditList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<DataAudit>>(requestPipeline.OldDataUpdateSerialized);
                    }
                    else
                    {
                        DebitCreditTransaction.PipelineAction = (PipelineActions)responseParameter.Pipeline.ActionType;
                        DebitCreditTransaction.FillCurrentDataForAudit(DebitCreditTransactionReq);
                        // As in the merchant branch, the caller's profile.BankId is passed into
                        // the comparison.
                        DataAuditList = DebitCreditTransaction.GetChangingForAudit(DebitCreditTransactionReq, requestParameter.NotAllowLocalization, profile.BankId);
                    }

                    // Entries for the bank id field are removed, whether they came from the stored
                    // snapshot or from the fresh comparison.
                    if (DataAuditList != null && DataAuditList.Any())
                    {
                        DataAuditList = DataAuditList.Where(x => x.FieldName != Resources.DataAuditFields.BankId).ToList();
                    }
                    if (!string.IsNullOrWhiteSpace(requestPipeline.MagicField))
                    {
                        long magicFieldTransactionId = 0;
                        // MagicField is parsed as a long transaction id, unlike the int ids used
                        // for merchants and users.
                        if (long.TryParse(requestPipeline.MagicField, out magicFieldTransactionId))
                        {
                            var magicFieldTransaction = TransactionDBHelper.GetTransaction(magicFieldTransactionId);
                            if (magicFieldTransaction != null)
                            {
                                // A transaction with no merchant ref id looks up merchant 0, and
                                // the label is set only if a merchant comes back.
                                var magicFieldTransactionMerchant = MerchantDBHelper.GetMerchant(magicFieldTransaction.MerchantRefId.GetValueOrDefault(), true);
                                if (magicFieldTransactionMerchant != null)
                                {
                                    responseParameter.Destination = string.Format("{0}-{1}", magicFieldTransactionMerchant.MerchantId, magicFieldTransactionMerchant.MerchantName);
                                }
                            }
                        }
                    }
                }
                // Guards against overwriting the response list with null when no branch matched or
                // the stored snapshot deserialized to null.
                if (DataAuditList != null)
                {
                    responseParameter.DataAuditList = DataAuditList;
                }
            }
            responseParameter.Success = SuccessEnum.Success;
        }

        /// <summary>
        /// Wraps the single legacy MPGS account into a one-element list of the current shape. The
        /// host ref id and bank host id come from the MPGS message format, and the bank host lookup
        /// uses the merchant's bank id or 0. The account is marked not deleted, and a null bank
        /// host Id becomes 0.
        /// </summary>
        private static void MapOldMPGSToMPGS(SaveMerchantOldReq oldReq, SaveMerchantReq saveMerchantReq)
        {
            if (oldReq.MerchantMPGSAccount != null)
            {
                saveMerchantReq.MerchantMPGSAccount = new List<MPGSAccountVM> { new MPGSAccountVM
                {
                    Id = oldReq.MerchantMPGSAccount.Id,
                    BankId = oldReq.Merchant.BankId ?? 0,
                    IsDeleted = false,
                    MerchantRefId = oldReq.Merchant.MerchantRefId,
                    HostRefId = HostsDBHelper.GetHostMasterByMessageFormat((int)HostMessageFormat.MPGS).HostRefId,
                    BankHostId = BankHostsDBHelper.GetBankHostMaster((int)HostMessageFormat.MPGS, oldReq.Merchant.BankId ?? 0).Id ?? 0,
                    MerchantName = oldReq.MerchantMPGSAccount.MerchantName,
                    Password = oldReq.MerchantMPGSAccount.Password,
                    URL = oldReq.MerchantMPGSAccount.URL,
                    IsSubMerchant = oldReq.MerchantMPGSAccount.IsSubMerchant,
                    UserName = oldReq.MerchantMPGSAccount.UserName
                }};
            }
        }

        /// <summary>
        /// Same conversion for the legacy MiGS account: one list item with host ids from the MiGS
        /// message format and the legacy AMA credentials copied across.
        /// </summary>
        private static void MapOldMiGSToMiGS(SaveMerchantOldReq oldReq, SaveMerchantReq saveMerchantReq)
        {
            if (oldReq.MerchantMiGSAccount != null)
            {
                saveMerchantReq.MerchantMiGSAccount = new List<MiGSAccountVM> { new MiGSAccountVM
                {
                    Id = oldReq.MerchantMiGSAccount.Id,
                    BankId = oldReq.Merchant.BankId ?? 0,
                    IsDeleted = false,
                    MerchantRefId = oldReq.Merchant.MerchantRefId,
                    HostRefId = HostsDBHelper.GetHostMasterByMessageFormat((int)HostMessageFormat.MiGS).HostRefId,
                    AMAAccessCode = oldReq.MerchantMiGSAccount.AMAAccessCode,
                    AMAMerchantId = oldReq.MerchantMiGSAccount.AMAMerchantId,
                    AMAPassword = oldReq.MerchantMiGSAccount.AMAPassword,
                    AMASecretHashKey = oldReq.MerchantMiGSAccount.AMASecretHashKey,
                    AMAUser = oldReq.MerchantMiGSAccount.AMAUser,
                    BankHostId = BankHostsDBHelper.GetBankHostMaster((int)HostMessageFormat.MiGS, oldReq.Merchant.BankId ?? 0).Id ?? 0,
                }};
            }
        }

        /// <summary>
        /// Same conversion for the legacy CyberSource account, which uses the CyberSourceIcr
        /// message format for both host lookups and copies its keys and 3DS/decision flags.
        /// </summary>
        private static void MapOldCyberSourceToCyberSource(SaveMerchantOldReq oldReq, SaveMerchantReq saveMerchantReq)
        {
            if (oldReq.CyberSourceAccount != null)
            {
                saveMerchantReq.MerchantCyberSourceAccount = new List<CyberSourceAccountVM> { new CyberSourceAccountVM
                {
                     Id = oldReq.CyberSourceAccount.Id,
                     BankId = oldReq.Merchant.BankId ?? 0,
                     IsDeleted = false,
                     MerchantRefId = oldReq.Merchant.MerchantRefId,
                     HostRefId = HostsDBHelper.GetHostMasterByMessageFormat((int)HostMessageFormat.CyberSourceIcr).HostRefId,
                     SecretKey = oldReq.CyberSourceAccount.SecretKey,
                     KeyId = oldReq.CyberSourceAccount.KeyId,
                     MerchantId = oldReq.CyberSourceAccount.MerchantId,
                     APIKeyIdentifier = oldReq.CyberSourceAccount.APIKeyIdentifier,
                     APIKey = oldReq.CyberSourceAccount.APIKey,
                     OrgUnitId = oldReq.CyberSourceAccount.OrgUnitId,
                     FingerPrintOrgId = oldReq.CyberSourceAccount.FingerPrintOrgId,
                     SamsungPayServiceId = oldReq.CyberSourceAccount.SamsungPayServiceId,
                     Is3ds2 = oldReq.CyberSourceAccount.Is3ds2,
                     IsIgnoreDM = oldReq.CyberSourceAccount.IsIgnoreDM,
                     IsCallDMwithTxn = oldReq.CyberSourceAccount.IsCallDMwithTxn,
                     BankHostId = BankHostsDBHelper.GetBankHostMaster((int)HostMessageFormat.CyberSourceIcr, oldReq.Merchant.BankId ?? 0).Id ?? 0,
                }};
            }
        }

        /// <summary>
        /// Builds a fresh Merchant from the legacy one, field by field. Before that, it may load
        /// the logo from disk into the legacy merchant so that the copy below carries the bytes.
        /// </summary>
        private static void MapOldMerchantToMerchant(SaveMerchantReq saveMerchantReq, SaveMerchantOldReq oldReq)
        {
            // The load depends on saveMerchantReq.LogoPath being non-blank and on the legacy
            // LogoPath not naming an existing directory.
            if (!string.IsNullOrWhiteSpace(saveMerchantReq.LogoPath) && !Directory.Exists(oldReq.LogoPath))
            {
                // Inside a web request the path is resolved with Server.MapPath. Otherwise the
                // leading "~" and "/" characters are trimmed and the path is joined to the
                // application base directory, so "~/Logos/a.png" becomes "Logos/a.png" under that
                // directory.
                var fullPath = HttpContext.Current?.Server.MapPath(oldReq.LogoPath) ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, oldReq.LogoPath.TrimStart('~', '/'));
                // Writes into the legacy object, so the Logo assignment in the initializer below
                // picks these bytes up.
                oldReq.Merchant.Logo = File.ReadAllBytes(fullPath);
            }
            saveMerchantReq.Merchant = new Merchant
            {
                BulkMerchantMasterId = oldReq.Merchant.BulkMerchantMasterId,
                BankId = oldReq.Merchant.BankId,
                IsDeleted = oldReq.Merchant.IsDeleted,
                AcquirerId = oldReq.Merchant.AcquirerId,
                Address1 = oldReq.Merchant.Address1,
                Address2 = oldReq.Merchant.Address2,
                AggregatorAccountId = oldReq.Merchant.AggregatorAccountId,
                AggregatorId = oldReq.Merchant.AggregatorId,
                AllowCashIn = oldReq.Merchant.AllowCashIn,
                AllowCashOut = oldReq.Merchant.AllowCashOut,
                AllowM2M = oldReq.Merchant.AllowM2M,
                BankMDRTemplateId = oldReq.Merchant.BankMDRTemplateId,
                BankName = oldReq.Merchant.BankName,
                CanRefund = oldReq.Merchant.CanRefund,
                CategoryCodeId = oldReq.Merchant.CategoryCodeId,
                CategoryCodeName = oldReq.Merchant.CategoryCodeName,
                CommercialRegNo = oldReq.Merchant.CommercialRegNo,
                ContactPersonName = oldReq.Merchant.ContactPersonName,
                ContactPersonNationalId = oldReq.Merchant.ContactPersonNationalId,
                ContactPersonPhone = oldReq.Merchant.ContactPersonPhone,
                ContractRefNo = oldReq.Merchant.ContractRefNo,
                CountryId = oldReq.Merchant.CountryId,
                CreationDate = oldReq.Merchant.CreationDate,
                TouchPointAccountId = oldReq.Merchant.TouchPointAccountId,
                EPGAccountId = oldReq.Merchant.EPGAccountId,
                Enforce3DSecure = oldReq.Merchant.Enforce3DSecure,
                IsAggregator = oldReq.Merchant.IsAggregator,
                IsAuthCapture = oldReq.Merchant.IsAuthCapture,
                IsAuthCaptureCyberSource = oldReq.Merchant.IsAuthCaptureCyberSource,
                IsAuthCaptureEPG = oldReq.Merchant.IsAuthCaptureEPG,
                IsAuthCaptureMPGS = oldReq.Merchant.IsAuthCaptureMPGS,
                IsAuthCaptureOneShotMPGS = oldReq.Merchant.IsAuthCaptureOneShotMPGS,
                IsCyberSource = oldReq.Merchant.IsCyberSource,
                IsDeclineNot3DS = oldReq.Merchant.IsDeclineNot3DS,
                IsDocumentsReceived = oldReq.Merchant.IsDocumentsReceived,
                IsDomesticRoute = oldReq.Merchant.IsDomesticRoute,
                IsEPG = oldReq.Merchant.IsEPG,
                IsInvoiceCloud = oldReq.Merchant.IsInvoiceCloud,
                IsLBAnonymousSecureHash = oldReq.Merchant.IsLBAnonymousSecureHash,
                IsLBAnonymousSecureHashVersionTwo = oldReq.Merchant.IsLBAnonymousSecureHashVersionTwo,
                IsMDRExp = oldReq.Merchant.IsMDRExp,
                IsMIGS = oldReq.Merchant.IsMIGS,
                IsMPGS = oldReq.Merchant.IsMPGS,
                IsMeeza = oldReq.Merchant.IsMeeza,
                IsMeezaPreAuth = oldReq.Merchant.IsMeezaPreAuth,
                IsMerchantApp = oldReq.Merchant.IsMerchantApp,
                IsMobileSDK = oldReq.Merchant.IsMobileSDK,
                IsPayLink = oldReq.Merchant.IsPayLink,
                IsAlleRioEnabled = oldReq.Merchant.IsAlleRioEnabled,
                IsPresentment = oldReq.Merchant.IsPresentment,
                IsR2PBulk = oldReq.Merchant.IsR2PBulk,
                IsSVAAccount = oldReq.Merchant.IsSVAAccount,
                IsSetmVisaBinRange = oldReq.Merchant.IsSetmVisaBinRange,
                IsSettledByAggregator = oldReq.Merchant.IsSettledByAggregator,
                IsSingleMessageForMeeza = oldReq.Merchant.IsSingleMessageForMeeza,
                IsTahweel = oldReq.Merchant.IsTahweel,
                IsTerminalsActive = oldReq.Merchant.IsTerminalsActive,
                IsUPG = oldReq.Merchant.IsUPG,
                IsmVisa = oldReq.Merchant.IsmVisa,
                Lang = oldReq.Merchant.Lang,
                LastUpdateDate = oldReq.Merchant.LastUpdateDate,
                Lat = oldReq.Merchant.Lat,
                Logo = oldReq.Merchant.Logo,
                MasterPathAccountId = oldReq.Merchant.MasterPathAccountId,
                MerchantId = oldReq.Merchant.MerchantId,
                MerchantName = oldReq.Merchant.MerchantName,
                MerchantNameAr = oldReq.Merchant.MerchantNameAr,
                MerchantParentId = oldReq.Merchant.MerchantParentId,
                MerchantPayLinkUrl = oldReq.Merchant.MerchantPayLinkUrl,
                MerchantRefId = oldReq.Merchant.MerchantRefId,
                MerchantSecureKey = oldReq.Merchant.MerchantSecureKey,
                NotifySecretKey = oldReq.Merchant.NotifySecretKey,
                NotifyURL = oldReq.Merchant.NotifyURL,
                SettlementId = oldReq.Merchant.SettlementId,
                StateId = oldReq.Merchant.StateId,
                Terminals = oldReq.Merchant.Terminals,
                TermsAndConditions = oldReq.Merchant.TermsAndConditions,
                TermsAndConditionsEnabled = oldReq.Merchant.TermsAndConditionsEnabled,
                TransactionLimitId = oldReq.Merchant.TransactionLimitId,
                UPGAccountId = oldReq.Merchant.UPGAccountId,
                VPOSEnabled = oldReq.Merchant.VPOSEnabled,
                WalletAccountId = oldReq.Merchant.WalletAccountId,
                PrivoraPay = oldReq.Merchant.PrivoraPay,
                mVisaAccountId = oldReq.Merchant.mVisaAccountId,
                IsManualSettlement = oldReq.Merchant.IsManualSettlement,
                SubMerchnatSettledTypeId = oldReq.Merchant.SubMerchnatSettledTypeId,
                CreditorAccountNumber = oldReq.Merchant.CreditorAccountNumber,
                CreditorBank = oldReq.Merchant.CreditorBank,
                AmountEnforce3DS = oldReq.Merchant.AmountEnforce3DS,
            };
        }

        /// <summary>
        /// Throws SOLRANEXNotAuthorizedException when the current user may not see this pipeline
        /// item. The check is skipped entirely when AllowAnonymous is set, when there is no
        /// CurrentUserId, or when that user's profile is not found.
        /// </summary>
        private void CheckUserPermissionForApproval(T requestParameter, ApprovalPipeline requestPipeline)
        {
            // Starts as authorized, and each failed rule clears it. The single throw at the end
            // reports any failure.
            bool isAuth = true;
            if (!AllowAnonymous)
            {
                if (requestParameter.CurrentUserId.HasValue && requestPipeline != null)
                {
                    var currentUser = UserProfileDBHelper.GetUserProfile(requestParameter.CurrentUserId.GetValueOrDefault(), false);
                    if (currentUser != null)
                    {

                        // Approver and BankAggregatorApprover users are judged by their
                        // approval-module access rows; every other user type may only view items
                        // they made themselves.
                        if (currentUser.UserType == UserTypes.Approver.ToString() ||
                            currentUser.UserType == UserTypes.BankAggregatorApprover.ToString()
                            )
                        {
                            var userPermission = ApprovalModuleAccessDBHelper.GetApprovalModuleAccessByUserId(currentUser.UserId);
                            // A user with no access rows is marked unauthorized here, but the
                            // operation-specific checks below still run.
                            if (userPermission == null || !userPermission.Any())
                            {
                                isAuth = false;
                            }
                            // For merchant and transaction items, at least one access row must
                            // match the item's operation type.
                            if (requestPipeline.OperationType != (int)PipelineOperations.User)
                            {
                                if (userPermission.All(s => s.PipelineOperation != requestPipeline.OperationType))
                                {
                                    isAuth = false;
                                }
                            }
                            else
                            {
                                // For user items, the required access depends on who made the
                                // item. If the maker profile is not found, no extra rule applies
                                // here.
                                var pipelineMaker = UserProfileDBHelper.GetUserProfile(requestPipeline.MakerId, false);
                                if (pipelineMaker != null)
                                {
                                    // User items made by merchant-side administrators
                                    // (BankMerchantsAdministrator, AggregatorMerchantAdmin,
                                    // AggregatorAccountAdmin) need Merchant module access; user
                                    // items from any other maker need User module access.
                                    if (pipelineMaker.UserType == UserTypes.BankMerchantsAdministrator.ToString() ||
                                    pipelineMaker.UserType == UserTypes.AggregatorMerchantAdmin.ToString() ||
                                    pipelineMaker.UserType == UserTypes.AggregatorAccountAdmin.ToString())
                                    {
                                        if (!userPermission.Any(s => s.PipelineOperation == (int)PipelineOperations.Merchant))
                                        {
                                            isAuth = false;
                                        }
                                    }
                                    else
                                    {
                                        if (!userPermission.Any(s => s.PipelineOperation == (int)PipelineOperations.User))
                                        {
                                            isAuth = false;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A non-approver passes only when they are the item's maker. For
                            // example, user 7 viewing an item whose MakerId is 9 is rejected.
                            if (currentUser.UserId != requestPipeline.MakerId)
                            {
                                isAuth = false;
                            }
                        }
                        if (!isAuth)
                        {
                            throw new SOLRANEXNotAuthorizedException("Not Authorized Approval Module Access");
                        }
                    }
                }
            }
        }
    }
}
