/*
 * Saves one user profile as a pipeline operation. FillPipelineData picks the audit bank and the
 * Add, Edit or Delete action from the request. ValidateRequest rejects a request with no User.
 * Execute writes the profile, then brings an approver's module access in line with the request.
 * Execute reads User without null checks, so it relies on that validation having passed. Each step
 * appends timed start and end lines to the instance's serviceLogs, which Execute hands to
 * LogManager once it reaches its end.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.PrefrenceManagement;
using Framework.Core;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using Framework.Definitions;
using System.Linq;
using Common.Exceptions;
using Framework.Manager;
using Resources;
using Common.Message.UserMessages;
using Common.Mappers;
using System.Text;

namespace SOLRANEX.UserManagement
{
    /// <summary>
    /// Non-generic form that closes the operation over SaveUserReq and SaveUserRes.
    /// </summary>
    public class SaveUser : SaveUser<SaveUserReq, SaveUserRes>
    {
    }

    public class SaveUser<T, R> : TransformOperationBase<T, R>
        where T : SaveUserReq, new()
        where R : SaveUserRes, new()
    {
        /// <summary>
        /// Shared by all three overrides of one instance and never cleared here, so lines from
        /// every call on the same instance accumulate.
        /// </summary>
        private StringBuilder serviceLogs = new StringBuilder();

        #region Overided Methods
        public override void FillPipelineData(T requestParameter)
        {
            serviceLogs.AppendLine(string.Format("--- Start FillPipelineData UserName:{0} - Date {1}", requestParameter.User?.UserName, DateTime.Now));
            IsAllowPipeline = true;
            IsAllowAudit=true;
            PipelineOperation = PipelineOperations.User;
            PermisionForApproved = PipelineOperations.User;

            if (requestParameter.User != null)
            {
                BankIdForAudit = requestParameter.User.BankId;
                // The action follows the id and delete flag: UserId 7 with IsDeleted gives Delete,
                // UserId 7 without it gives Edit, and UserId 0 gives Add whatever IsDeleted says,
                // with no magic field.
                if (requestParameter.User.UserId > 0 && requestParameter.User.IsDeleted)
                {
                    PipelineAction = PipelineActions.Delete;
                    PipelineMagicField = requestParameter.User.UserId.ToString();
                }
                else if (requestParameter.User.UserId > 0 && !requestParameter.User.IsDeleted)
                {
                    PipelineAction = PipelineActions.Edit;
                    PipelineMagicField = requestParameter.User.UserId.ToString();
                }
                else
                {
                    PipelineAction = PipelineActions.Add;
                    PipelineMagicField = null;
                }

                // Merchant-level user types switch the approval permission from User to
                // MerchantOperationsOnly, while the pipeline operation itself stays User.
                if (CheckUserLevel.IsMerchantLevel(requestParameter.User.UserType))
                {
                    PermisionForApproved = PipelineOperations.MerchantOperationsOnly;
                }
            }
            serviceLogs.AppendLine(string.Format("--- End FillPipelineData UserName:{0} - Date {1}", requestParameter.User?.UserName, DateTime.Now));

        }

        protected override void ValidateRequest(T requestParameter)
        {
            serviceLogs.AppendLine(string.Format("--- Start ValidateRequest UserName:{0} - Date {1}", requestParameter.User?.UserName, DateTime.Now));
            // This is the only check made here; FillPipelineData tolerated a null User through
            // null-conditional reads, but Execute does not.
            if (requestParameter.User == null)
            {
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
            serviceLogs.AppendLine(string.Format("--- End ValidateRequest UserName:{0} - Date {1}", requestParameter.User.UserName, DateTime.Now));
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            serviceLogs.AppendLine(string.Format("--- Start Execute UserName:{0} - Date {1}", requestParameter.User.UserName, DateTime.Now));
            // For an existing user the stored ForceChangePassword overrides whatever the request
            // sent, unless no profile is found, in which case the request value is kept; a user
            // with UserId 0 or less is always forced to change password.
            if (requestParameter.User.UserId > 0)
            {
                serviceLogs.AppendLine(string.Format("--- Start GetUserProfile UserName:{0} - Date {1}", requestParameter.User.UserName, DateTime.Now));
                var userProfile = UserProfileDBHelper.GetUserProfile(requestParameter.User.UserId, false);
                serviceLogs.AppendLine(string.Format("--- End GetUserProfile UserName:{0} - Date {1}", requestParameter.User.UserName, DateTime.Now));
                if (userProfile != null)
                {
                    requestParameter.User.ForceChangePassword = userProfile.ForceChangePassword;
                }

            }
            else
            {
                requestParameter.User.ForceChangePassword = true;
            }
            serviceLogs.AppendLine(string.Format("--- Start SaveUserProfile UserName:{0} - Date {1}", requestParameter.User.UserName, DateTime.Now));
            // Later steps use the returned id rather than the request's, so a newly added user's
            // access rows and login data are keyed to the id SaveUserProfile hands back.
            responseParameter.UserId = UserProfileDBHelper.SaveUserProfile(requestParameter.User);
            serviceLogs.AppendLine(string.Format("--- End SaveUserProfile UserName:{0} - Date {1}", requestParameter.User.UserName, DateTime.Now));

            // For a deleted user, login data for the saved id is written again with null and false
            // arguments.
            if (requestParameter.User.IsDeleted)
            {
                UserProfileDBHelper.SaveUserProfileLoginData(responseParameter.UserId, null, false, null, false);
            }
            // Only an exact match with the Approver enum name syncs module access; other user
            // types leave their access rows untouched.
            if (requestParameter.User.UserType == SystemUserType.Approver.ToString())
            {
                serviceLogs.AppendLine(string.Format("--- Start GetApprovalModuleAccessByUserId UserName:{0} - Date {1}", requestParameter.User.UserName, DateTime.Now));
                List<ApprovalModuleAccess> oldApprovalModuleAccessList = ApprovalModuleAccessDBHelper.GetApprovalModuleAccessByUserId(responseParameter.UserId);
                serviceLogs.AppendLine(string.Format("--- End GetApprovalModuleAccessByUserId UserName:{0} - Date {1}", requestParameter.User.UserName, DateTime.Now));
                // A missing or empty list removes all of the user's access rows in one call.
                if (requestParameter.ApprovalModuleAccessList == null || !requestParameter.ApprovalModuleAccessList.Any())
                {
                    serviceLogs.AppendLine(string.Format("--- Start DeleteApprovalModuleAccessByUserId UserName:{0} - Date {1}", requestParameter.User.UserName, DateTime.Now));
                    ApprovalModuleAccessDBHelper.DeleteApprovalModuleAccessByUserId(responseParameter.UserId);
                    serviceLogs.AppendLine(string.Format("--- End DeleteApprovalModuleAccessByUserId UserName:{0} - Date {1}", requestParameter.User.UserName, DateTime.Now));
                }
                else
                {

                    // The diff is by PipelineOperation: with stored rows for 1, 2 and 3 and a
                    // requested list of 2 and 4, rows 1 and 3 are deleted by their Id, only 4 is
                    // added, and row 2 is left as it is.
                    var deleteList = oldApprovalModuleAccessList.Where(s => requestParameter.ApprovalModuleAccessList.All(t => s.PipelineOperation != t)).ToList();
                    if (deleteList.Any())
                    {
                        foreach (var item in deleteList.ToList())
                        {
                            ApprovalModuleAccessDBHelper.DeleteApprovalModuleAccessById(item.Id);
                        }
                    }

                    // A value repeated in the request and absent from the stored rows is saved
                    // once per repeat.
                    var addList = requestParameter.ApprovalModuleAccessList.Where(s => oldApprovalModuleAccessList.All(t => s != t.PipelineOperation)).ToList();
                    if (addList.Any())
                    {
                        foreach (int item in addList)
                        {
                            ApprovalModuleAccessDBHelper.SaveApprovalModuleAccess(new ApprovalModuleAccess { PipelineOperation = item, UserId = responseParameter.UserId });
                        }
                    }
                }
            }
            // Success is set, and the log written, only when every save above returned without
            // throwing.
            responseParameter.Success = SuccessEnum.Success;
            serviceLogs.AppendLine(string.Format("--- End Execute UserName:{0} - Date {1}", requestParameter.User.UserName, DateTime.Now));
            LogManager.LogMessage(serviceLogs, "SaveUser");
        }
        #endregion
    }
}
