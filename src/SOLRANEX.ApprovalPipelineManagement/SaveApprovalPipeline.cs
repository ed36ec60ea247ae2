/*
 * Records a checker's decision on an approval pipeline entry and, on approval, replays the stored
 * request. An entry with no positive Id is saved as a new Waiting entry. For an existing entry,
 * the stored row is loaded and the user's module access is checked against its operation type, and
 * for user registrations against the maker's user type. Its status must still be Waiting or
 * Deferred. On Approved or Rejected, the stored JSON request is rebuilt and diffed for audit, and
 * only an approval runs the matching merchant, user or transaction operation. The notValidRequest
 * field carries any deserialize or replay failure to the final branch, which either logs an error
 * and throws or saves and audit-logs the decided entry.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.ApprovalPipelineMessages;
using Common.Message.MerchantMessages;
using Common.Message.UserMessages;
using SOLRANEX.DBHelper;
using SOLRANEX.MerchantManagement;
using SOLRANEX.TransactionManagement;
using SOLRANEX.UserManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using Framework.Core;
using Common.Constants.Resources;
using SOLRANEX.Utilities;
using Newtonsoft.Json;
using System.IO;
using Common.Message.TransactionMessages;

namespace SOLRANEX.ApprovalPipelineManagement
{
    /// <summary>
    /// Binds the generic operation to the concrete approval pipeline request and response types.
    /// </summary>
    public class SaveApprovalPipeline : SaveApprovalPipeline<SaveApprovalPipelineReq, SaveApprovalPipelineRes>
    { }

    /// <summary>
    /// The type parameters let callers pass derived request and response types while Execute reads
    /// only the base members.
    /// </summary>
    public class SaveApprovalPipeline<T, R> : TransformOperationBase<T, R>
        where T : SaveApprovalPipelineReq, new()
        where R : SaveApprovalPipelineRes, new()
    {
        /// <summary>
        /// Left empty, so no preparation runs ahead of Execute in this class.
        /// </summary>
        protected override void BeforeExecute(T requestParameter, R responseParameter)
        {
        }

        /// <summary>
        /// Set to true when a stored request fails to deserialize or its replayed operation reports
        /// failure, then read near the end of Execute to take the error path. Nothing in this class
        /// sets it back to false, so once it is true on an instance, later Execute calls on that
        /// instance skip their whole body.
        /// </summary>
        private bool notValidRequest = false;

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The entire decision and save run only while no earlier failure is recorded on this
            // instance.
            if (!notValidRequest)
            {
                // message gathers the replayed operation's errors, magicField holds the id the
                // replay returned, and changingForAudit holds the field-level diff; all three feed
                // the save and audit steps at the end.
                string message = "";
                string magicField = null;
                List<DataAudit> changingForAudit = null;

                // A positive Id means a checker is deciding an existing entry; zero or a negative
                // Id means a maker is submitting a new one.
                if (requestParameter.Pipeline.Id > 0)
                {
                    #region Approve and Update to DB

                    // Loaded with both the Id and the request's BankId; a null result ends the
                    // call with DataNotFoundException before any access check runs.
                    var oldApprovalPipeline = ApprovalPipelineDBHelper.GetApprovalPipeline(requestParameter.Pipeline.Id, requestParameter.Pipeline.BankId);

                    if (oldApprovalPipeline == null)
                    {
                        throw new DataNotFoundException("Not Found Pipeline");
                    }

                    // Access starts as granted and is cleared by any failing check below; the
                    // single test further down turns a cleared flag into a not-authorized
                    // exception.
                    var moduleIsOk = true;

                    List<ApprovalModuleAccess> approvalModuleAccessList = null;
                    if(profile != null)
                        approvalModuleAccessList = ApprovalModuleAccessDBHelper.GetApprovalModuleAccessByUserId(profile.UserId);
                    // No profile, or a user with no module access rows, is refused whatever the
                    // entry's operation type.
                    if (profile == null || approvalModuleAccessList == null || !approvalModuleAccessList.Any())
                    {
                        moduleIsOk = false;
                    }

                    // For user registration entries, the module and checker role required depend
                    // on who made the request, so the maker's profile is loaded by MakerId.
                    if (oldApprovalPipeline.OperationType == (short)PipelineOperations.UserRegister)
                    {
                        var makerUser = UserProfileDBHelper.GetUserProfile(oldApprovalPipeline.MakerId);

                        // When the maker profile is not found, neither check below runs and access
                        // rests only on the user having some module rows.
                        if (makerUser != null)
                        {
                            // These four maker types count as merchant-side users and are handled
                            // as merchant approvals rather than user approvals.
                            if (makerUser.UserType == "BankMerchantsAdministrator" || makerUser.UserType == "Merchant" || 
                                makerUser.UserType == "AggregatorMerchantAdmin" || makerUser.UserType == "AggregatorAccountAdmin")
                            {
                                // Merchant-side makers need Merchant module access plus a matching
                                // checker type: BankAggregatorApprover for Merchant,
                                // AggregatorMerchantAdmin and AggregatorAccountAdmin makers, and
                                // Approver for BankMerchantsAdministrator makers. For example, a
                                // Merchant maker's request checked by an Approver who holds
                                // Merchant access is refused.
                                if (!approvalModuleAccessList.Any(s => s.PipelineOperation == (int)PipelineOperations.Merchant)
                                    || (makerUser.UserType == "Merchant" && profile.UserType != "BankAggregatorApprover")
                                    || (makerUser.UserType == "AggregatorMerchantAdmin" && profile.UserType != "BankAggregatorApprover")
                                    || (makerUser.UserType == "AggregatorAccountAdmin" && profile.UserType != "BankAggregatorApprover")
                                    || (makerUser.UserType == "BankMerchantsAdministrator" && profile.UserType != "Approver"))
                                {
                                    moduleIsOk = false;
                                }
                            }
                            else
                            {
                                // Any other maker type needs a module row for the User operation.
                                if (!approvalModuleAccessList.Any(s=>s.PipelineOperation == (int)PipelineOperations.User))
                                {
                                    moduleIsOk = false;
                                }
                            }
                        }

                    }
                    else
                    {
                        // For every other operation type, the user needs a module row whose
                        // PipelineOperation equals the entry's OperationType.
                        if (approvalModuleAccessList.All(s => s.PipelineOperation != oldApprovalPipeline.OperationType))
                        {
                            moduleIsOk = false;
                        }
                    }

                    if (!moduleIsOk)
                    {
                        throw new SOLRANEXNotAuthorizedException("Not Authorized Approval Module Access");
                    }

                    // Only Waiting or Deferred entries can be decided; for example, an already
                    // approved entry fails with "This pipeline is already Approved".
                    if (oldApprovalPipeline.Status != (short)PipelineStatus.Waiting && oldApprovalPipeline.Status != (short)PipelineStatus.Deferred)
                    {
                        throw new SOLRANEXBusinessException(string.Format("This pipeline is already {0}", ((PipelineStatus)oldApprovalPipeline.Status).ToString()));
                    }

                    // Only Approved and Rejected rebuild the stored request. Any other requested
                    // status, such as Deferred, skips straight to the save branch below and is
                    // recorded without a replay.
                    if (requestParameter.Pipeline.Status == (short)PipelineStatus.Approved || requestParameter.Pipeline.Status == (short)PipelineStatus.Rejected)
                    {
                        // Copies the stored entry's operation and action onto this operation's
                        // inherited properties before any replay runs.
                        PipelineOperation = (PipelineOperations)oldApprovalPipeline.OperationType;
                        PipelineAction = (PipelineActions)oldApprovalPipeline.ActionType;

                        #region Merchant Pipeline
                        // Register entries carry a serialized merchant save request.
                        if (oldApprovalPipeline.OperationType == (short)PipelineOperations.Register)
                        {
                            SaveMerchantReq saveMerchantReq = null;
                            try
                            {
                                // A deserialize failure leaves the request null, so the block
                                // below is skipped and the failure path runs instead; every branch
                                // below follows the same pattern.
                                saveMerchantReq = JsonConvert.DeserializeObject<SaveMerchantReq>(oldApprovalPipeline.SerializedRequest);
                            }
                            catch (Exception)
                            {
                                notValidRequest = true;
                            }

                            if (saveMerchantReq != null)
                            {
                                // The logo bytes are held as a file path beside the JSON and are
                                // read back only when that path names an existing file; otherwise
                                // the logo stays as deserialized.
                                if (!string.IsNullOrWhiteSpace(saveMerchantReq.LogoPath) && File.Exists(saveMerchantReq.LogoPath))
                                {
                                    saveMerchantReq.Merchant.Logo = File.ReadAllBytes(saveMerchantReq.LogoPath);
                                }

                                // The replay runs under the checker's session and current user,
                                // but it keeps the maker as the creating user and the pipeline's
                                // creation date as the maker date.
                                saveMerchantReq.SessionId = requestParameter.SessionId;
                                saveMerchantReq.CurrentUserId = requestParameter.CurrentUserId;
                                saveMerchantReq.CreatedUserID = requestParameter.Pipeline.MakerId;
                                saveMerchantReq.MakerDate = requestParameter.Pipeline.CreationDate;
                                SaveMerchant saveMerchantOperation = new SaveMerchant()
                                {
                                    IsBackgroundTask = IsBackgroundTask,
                                    AllowAnonymous = AllowAnonymous,
                                    PipelineAction = (PipelineActions)oldApprovalPipeline.ActionType
                                };
                                // Current data is filled on this same operation instance before
                                // GetChangingForAudit builds the diff, so the two calls must keep
                                // this order.
                                saveMerchantOperation.FillCurrentDataForAudit(saveMerchantReq);
                                changingForAudit = saveMerchantOperation.GetChangingForAudit(saveMerchantReq, false, profile.BankId);

                                // When a logo change appears in the diff, its old and new values
                                // are replaced by base64 data URIs; for bytes 1, 2, 3 the new
                                // value becomes "data:image/gif;base64,AQID". Per-element entries
                                // whose names start with "Merchant.Logo[" are then removed, and
                                // they are kept when no logo entry exists.
                                var logoAudit = changingForAudit.FirstOrDefault(s => s.FieldName == DataAuditFields.Merchant_Logo.ToString());
                                if (logoAudit != null)
                                {
                                    if (saveMerchantReq.Merchant.Logo != null)
                                    {
                                        logoAudit.FieldNewValue = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(saveMerchantReq.Merchant.Logo));
                                    }

                                    if (saveMerchantOperation.merchantForAudit != null && saveMerchantOperation.merchantForAudit.Logo != null)
                                    {
                                        logoAudit.FieldOldValue = string.Format("data:image/gif;base64,{0}", Convert.ToBase64String(saveMerchantOperation.merchantForAudit.Logo));
                                    }

                                    changingForAudit = changingForAudit.Where(s => !s.FieldName.StartsWith("Merchant.Logo[")).ToList();
                                }

                                // Only an approval executes the merchant save; a rejection keeps
                                // the diff for audit without changing merchant data through this
                                // operation.
                                if (requestParameter.Pipeline.Status == (short)PipelineStatus.Approved)
                                {
                                    var saveMerchantRes = saveMerchantOperation.ExecuteOperation(saveMerchantReq);
                                    // On failure, the errors are joined with commas, for example
                                    // "A,B", and the diff is discarded so nothing stale is
                                    // audited.
                                    if (saveMerchantRes.Success != Framework.Definitions.SuccessEnum.Success)
                                    {
                                        notValidRequest = true;
                                        message = string.Join(",", saveMerchantRes.Errors.ToArray());
                                        changingForAudit = null;
                                    }
                                    else
                                    {
                                        // A Delete replay leaves magicField empty; any other
                                        // action records the returned MerchantRefId.
                                        if (saveMerchantOperation.PipelineAction != PipelineActions.Delete)
                                            magicField = saveMerchantRes.MerchantRefId.ToString();

                                    }
                                }
                                else
                                {
                                    // Rejecting anything other than a Create loads the merchant
                                    // data record by MerchantRefId and saves it with IsLocked
                                    // cleared.
                                    if (saveMerchantOperation.PipelineAction != PipelineActions.Create)
                                    {
                                        var merchantData = MerchantDataDBHelper.GetMerchantDataByMerchantRefId(saveMerchantReq.Merchant.MerchantRefId);
                                        merchantData.IsLocked = false;
                                        MerchantDataDBHelper.SaveMerchantData(merchantData);
                                    }
                                }

                            }

                        }
                        #endregion

                        #region User Pipeline
                        else if (oldApprovalPipeline.OperationType == (int)PipelineOperations.UserRegister)
                        {
                            // User entries pick their request type by action: Create replays
                            // RegisterUser, Update replays UpdateUser, and any other action
                            // replays SaveUser.
                            if (oldApprovalPipeline.ActionType == (int)PipelineActions.Create)
                            {
                                RegisterUserReq registerUserReq = null;
                                try
                                {
                                    registerUserReq = JsonConvert.DeserializeObject<RegisterUserReq>(oldApprovalPipeline.SerializedRequest);
                                }
                                catch (Exception)
                                {
                                    notValidRequest = true;
                                }

                                if (registerUserReq != null)
                                {
                                    registerUserReq.SessionId = requestParameter.SessionId;
                                    registerUserReq.CurrentUserId = requestParameter.CurrentUserId;
                                    // Only the Create path sets the maker as the creating user;
                                    // the Update and other paths set just the session and current
                                    // user.
                                    registerUserReq.CreatedUserID = requestParameter.Pipeline.MakerId;
                                    var registerUserOperation = new RegisterUser()
                                    {
                                        IsBackgroundTask = IsBackgroundTask,
                                        AllowAnonymous = AllowAnonymous,
                                        PipelineAction = (PipelineActions)oldApprovalPipeline.ActionType
                                    };
                                    registerUserOperation.FillCurrentDataForAudit(registerUserReq);
                                    changingForAudit = registerUserOperation.GetChangingForAudit(registerUserReq);

                                    // As with merchants, a rejected user entry only gets its audit
                                    // diff and runs no operation.
                                    if (requestParameter.Pipeline.Status == (short)PipelineStatus.Approved)
                                    {
                                        var registerUserRes = registerUserOperation.ExecuteOperation(registerUserReq);
                                        if (registerUserRes.Success != Framework.Definitions.SuccessEnum.Success)
                                        {
                                            notValidRequest = true;
                                            message = string.Join(",", registerUserRes.Errors.ToArray());
                                            changingForAudit = null;
                                        }
                                        else
                                        {
                                            // On success, the new user's id becomes the magic
                                            // field saved on the entry and passed to the audit
                                            // log.
                                            magicField = registerUserRes.UserId.ToString();
                                        }
                                    }
                                }
                            }
                            else if (oldApprovalPipeline.ActionType == (int)PipelineActions.Update)
                            {
                                UpdateUserReq updateUserReq = null;
                                try
                                {
                                    updateUserReq = JsonConvert.DeserializeObject<UpdateUserReq>(oldApprovalPipeline.SerializedRequest);
                                }
                                catch (Exception)
                                {
                                    notValidRequest = true;
                                }

                                if (updateUserReq != null)
                                {
                                    updateUserReq.SessionId = requestParameter.SessionId;
                                    updateUserReq.CurrentUserId = requestParameter.CurrentUserId;
                                    var updateUserOperation = new UpdateUser()
                                    {
                                        IsBackgroundTask = IsBackgroundTask,
                                        AllowAnonymous = AllowAnonymous,
                                        PipelineAction = (PipelineActions)oldApprovalPipeline.ActionType
                                    };
                                    updateUserOperation.FillCurrentDataForAudit(updateUserReq);
                                    changingForAudit = updateUserOperation.GetChangingForAudit(updateUserReq);

                                    if (requestParameter.Pipeline.Status == (short)PipelineStatus.Approved)
                                    {
                                        var updateUserRes = updateUserOperation.ExecuteOperation(updateUserReq);
                                        if (updateUserRes.Success != Framework.Definitions.SuccessEnum.Success)
                                        {
                                            notValidRequest = true;
                                            message = string.Join(",", updateUserRes.Errors.ToArray());
                                            changingForAudit = null;
                                        }
                                        else
                                        {
                                            magicField = updateUserRes.UserId.ToString();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                SaveUserReq saveUserReq = null;
                                try
                                {
                                    saveUserReq = JsonConvert.DeserializeObject<SaveUserReq>(oldApprovalPipeline.SerializedRequest);
                                }
                                catch (Exception)
                                {
                                    notValidRequest = true;
                                }

                                if (saveUserReq != null)
                                {
                                    saveUserReq.SessionId = requestParameter.SessionId;
                                    saveUserReq.CurrentUserId = requestParameter.CurrentUserId;
                                    var saveUserOperation = new SaveUser()
                                    {
                                        IsBackgroundTask = IsBackgroundTask,
                                        AllowAnonymous = AllowAnonymous,
                                        PipelineAction = (PipelineActions)oldApprovalPipeline.ActionType
                                    };
                                    saveUserOperation.FillCurrentDataForAudit(saveUserReq);
                                    changingForAudit = saveUserOperation.GetChangingForAudit(saveUserReq);

                                    if (requestParameter.Pipeline.Status == (short)PipelineStatus.Approved)
                                    {
                                        var saveUserRes = saveUserOperation.ExecuteOperation(saveUserReq);
                                        if (saveUserRes.Success != Framework.Definitions.SuccessEnum.Success)
                                        {
                                            notValidRequest = true;
                                            message = string.Join(",", saveUserRes.Errors.ToArray());
                                            changingForAudit = null;
                                        }
                                        else
                                        {
                                            magicField = saveUserRes.UserId.ToString();
                                        }
                                    }
                                }
                            }

                        }
                        #endregion

                        #region SaveTransaction

                        else if (oldApprovalPipeline.OperationType == (short)PipelineOperations.SaveTransaction)
                        {
                            // Transaction entries replay a debit or credit transaction. Operation
                            // types matched by none of these branches pass the checks, but their
                            // decision is recorded without any replay.
                            DebitCreditTransactionReq debitCreditTransactionReq = null;
                            try
                            {
                                debitCreditTransactionReq = JsonConvert.DeserializeObject<DebitCreditTransactionReq>(oldApprovalPipeline.SerializedRequest);
                            }
                            catch (Exception)
                            {
                                notValidRequest = true;
                            }

                            if (debitCreditTransactionReq != null)
                            {
                                debitCreditTransactionReq.SessionId = requestParameter.SessionId;
                                debitCreditTransactionReq.CurrentUserId = requestParameter.CurrentUserId;
                                var debitCreditTransactionOperation = new DebitCreditTransaction()
                                {
                                    IsBackgroundTask = IsBackgroundTask,
                                    AllowAnonymous = AllowAnonymous,
                                    PipelineAction = (PipelineActions)oldApprovalPipeline.ActionType
                                };
                                debitCreditTransactionOperation.FillCurrentDataForAudit(debitCreditTransactionReq);
                                changingForAudit = debitCreditTransactionOperation.GetChangingForAudit(debitCreditTransactionReq, false, profile.BankId);

                                if (requestParameter.Pipeline.Status == (short)PipelineStatus.Approved)
                                {
                                    // Approval posts the transaction, and its TransactionId
                                    // becomes the magic field; a failure feeds the same error path
                                    // as the other branches.
                                    var debitCreditTransactionRes = debitCreditTransactionOperation.ExecuteOperation(debitCreditTransactionReq);
                                    if (debitCreditTransactionRes.Success != Framework.Definitions.SuccessEnum.Success)
                                    {
                                        notValidRequest = true;
                                        message = string.Join(",", debitCreditTransactionRes.Errors.ToArray());
                                        changingForAudit = null;
                                    }
                                    else
                                    {
                                        magicField = debitCreditTransactionRes.TransactionId.ToString();
                                    }
                                }
                            }
                        }
                        #endregion
                    }

                    if (notValidRequest)
                    {
                        // A failure with no operation errors, such as a deserialize exception,
                        // gets a generic message.
                        if (string.IsNullOrWhiteSpace(message))
                        {
                            message = "Can't save Approve Pipeline";
                        }
                        // The error row links the message to the stored pipeline id and the
                        // checker's user id.
                        ApprovalPipelineErrorsDBHelper.SaveApprovalPipelineError(new ApprovalPipelineErrors()
                        {
                            MessageError = message,
                            PipelineId = oldApprovalPipeline.Id,
                            RequestDate = DateTime.Now,
                            CheckerId = profile.UserId
                        });
                        // The incoming pipeline, not the stored one, is saved back as Waiting; the
                        // throw that follows means the final save and audit log below do not run.
                        requestParameter.Pipeline.Status = (short)PipelineStatus.Waiting;
                        ApprovalPipelineDBHelper.SaveApprovalPipeline(requestParameter.Pipeline);

                        throw new SOLRANEXBusinessException(message);
                    }
                    else
                    {
                        // On success, the checker, checking time, requested status and reject
                        // reason are written onto the stored entry; other fields sent in the
                        // request are ignored.
                        oldApprovalPipeline.CheckerId = profile.UserId;
                        oldApprovalPipeline.CheckingDate = DateTime.Now;
                        oldApprovalPipeline.Status = requestParameter.Pipeline.Status;
                        oldApprovalPipeline.RejectReason = requestParameter.Pipeline.RejectReason;
                        // The serialized diff is overwritten only when one was computed, so a
                        // decision with no replay keeps the stored value.
                        if(changingForAudit != null)
                            oldApprovalPipeline.OldDataUpdateSerialized = JsonConvert.SerializeObject(changingForAudit);
                        // Replacing the request's pipeline with the stored entry means the save
                        // below writes the stored row with the decision applied.
                        requestParameter.Pipeline = oldApprovalPipeline;
                        if (!string.IsNullOrWhiteSpace(magicField))
                        {
                            requestParameter.Pipeline.MagicField = magicField;
                        }
                    }

                    #endregion
                }
                else
                {
                    // New submissions are always stored as Waiting, whatever status the request
                    // carried.
                    requestParameter.Pipeline.Status = (short)PipelineStatus.Waiting;
                }

                // The saved pipeline id is returned to the caller and also keys the audit log
                // entry.
                responseParameter.PipelineId = ApprovalPipelineDBHelper.SaveApprovalPipeline(requestParameter.Pipeline);
                responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
                // The audit entry carries the returned record id and the field diff, both of which
                // may be null, along with the current user's bank id.
                SaveAuditLogData(requestParameter, profile, responseParameter.PipelineId, true, magicField, changingForAudit, profile.BankId);
            }
        }
    }
}
