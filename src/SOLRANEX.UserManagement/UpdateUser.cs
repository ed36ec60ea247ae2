/*
 * Updates a user's profile and, for approvers, makes the stored approval rights match the
 * requested list. FillCurrentDataForAudit builds a request-shaped snapshot of the stored profile
 * for audit. Execute reloads the profile, overwrites its fields, saves it and then adds and
 * removes access rows. UserName and MerchantRefId are never changed here.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.UserMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using System.Linq;

namespace SOLRANEX.UserManagement
{
    public class UpdateUser : UpdateUser<UpdateUserReq, UpdateUserRes>
    {
    }

    /// <summary>
    /// Changes the profile of a portal user: name, contact, bank, merchant branch, terminal, role and approval rights.
    /// </summary>
    public class UpdateUser<T, R> : TransformOperationBase<T, R>
        where T : UpdateUserReq, new()
        where R : UpdateUserRes, new()
    {
        public override void FillPipelineData(T requestParameter)
        {
            IsAllowPipeline = true;
            IsAllowAudit = true;
            PipelineOperation = PipelineOperations.UserRegister;
            PipelineAction = PipelineActions.Update;
            // Carries the user id as text.
            PipelineMagicField = requestParameter.UserId.ToString();
            PermisionForApproved = CheckUserLevel.IsMerchantLevel(requestParameter.UserRole) ? PipelineOperations.MerchantOperationsOnly : PipelineOperations.User;
            BankIdForAudit = requestParameter.BankId;
        }

        public override void FillCurrentDataForAudit(T requestParameter)
        {
            // With no profile, no snapshot is set, and Execute then throws UserNotFound.
            UserProfile user = UserProfileDBHelper.GetUserProfile(requestParameter.UserId, false);
            if (user == null)
                return;
            // The stored UserType is copied into UserRole so the snapshot lines up with the
            // request's fields; MerchantRefId is not included.
            CurrentDataForAudit = new T
            {
                UserId = user.UserId,
                UserName = user.UserName,
                UserRole = user.UserType,
                FullName = user.FullName,
                Email = user.Email,
                Phone = user.Phone,
                BankId = user.BankId,
                TerminalNodeId = user.TerminalNodeId,
                MerchantBranchId = user.MerchantBranchId,
                NotificationMethod = user.NotificationMethod,
                ExpirationDate = user.ExpirationDate
            };
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Read again rather than taken from the audit snapshot, which is a request object and
            // not a profile.
            UserProfile user = UserProfileDBHelper.GetUserProfile(requestParameter.UserId, false);
            if (user == null)
                throw new SOLRANEXBusinessException(UserModuleConstants.UserNotFound);

            // These fields are copied as given, so a null in the request clears the stored value.
            user.FullName = requestParameter.FullName;
            user.Email = requestParameter.Email;
            user.Phone = requestParameter.Phone;
            user.BankId = requestParameter.BankId;
            user.TerminalNodeId = requestParameter.TerminalNodeId;
            user.MerchantBranchId = requestParameter.MerchantBranchId;
            user.NotificationMethod = requestParameter.NotificationMethod;
            user.ExpirationDate = requestParameter.ExpirationDate;
            // Only the role keeps its stored value when the request leaves it blank.
            if (!string.IsNullOrWhiteSpace(requestParameter.UserRole))
                user.UserType = requestParameter.UserRole;
            responseParameter.UserId = UserProfileDBHelper.SaveUserProfile(user);

            // Checked on the resulting role; a user moved away from Approver skips this block, and
            // the stored rights stay as they are.
            if (user.UserType == SystemUserType.Approver.ToString())
            {
                // A null list counts as empty, so every current right of an approver is deleted.
                var requested = (requestParameter.ApprovalModuleAccessList ?? new System.Collections.Generic.List<int>()).Distinct().ToList();
                var current = ApprovalModuleAccessDBHelper.GetApprovalModuleAccessByUserId(user.UserId);
                // Example: current {1, 2} and requested {2, 3} delete 1, add 3 and keep 2.
                foreach (var access in current.Where(a => !requested.Contains(a.PipelineOperation)))
                    ApprovalModuleAccessDBHelper.DeleteApprovalModuleAccessById(access.Id);
                // Only operations not already stored are added, so no duplicate rows are written.
                foreach (int operation in requested.Where(o => current.All(a => a.PipelineOperation != o)))
                    ApprovalModuleAccessDBHelper.SaveApprovalModuleAccess(new ApprovalModuleAccess { PipelineOperation = operation, UserId = user.UserId });
            }
            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
