/*
 * Creates a portal user in order: the profile row, then the membership account, then
 * approval-module rights when the role is Approver. ValidateRequest rejects a blank name, an empty
 * password, a mismatched confirmation or a name already taken before Execute writes anything.
 * FillPipelineData sets this up as a UserRegister create for pipeline and audit.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.UserMessages;
using Framework.Core;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using System.Collections.Generic;
using System.Linq;
using WebMatrix.WebData;

namespace SOLRANEX.UserManagement
{
    public class RegisterUser : RegisterUser<RegisterUserReq, RegisterUserRes>
    {
    }

    /// <summary>
    /// Creates a portal user: the user's profile, and a membership account with the given password.
    /// </summary>
    public class RegisterUser<T, R> : TransformOperationBase<T, R>
        where T : RegisterUserReq, new()
        where R : RegisterUserRes, new()
    {
        public override void FillPipelineData(T requestParameter)
        {
            IsAllowPipeline = true;
            IsAllowAudit = true;
            PipelineOperation = PipelineOperations.UserRegister;
            PipelineAction = PipelineActions.Create;
            // Merchant-level roles need the MerchantOperationsOnly permission to approve; other
            // roles need User.
            PermisionForApproved = CheckUserLevel.IsMerchantLevel(requestParameter.UserRole) ? PipelineOperations.MerchantOperationsOnly : PipelineOperations.User;
            BankIdForAudit = requestParameter.BankId;
        }

        protected override void ValidateRequest(T requestParameter)
        {
            // The name may not be blank, but the password is only checked for null or empty, so a
            // password of spaces passes.
            if (string.IsNullOrWhiteSpace(requestParameter.UserName) || string.IsNullOrEmpty(requestParameter.Password))
                throw new SOLRANEXSystemException(BusinessExceptionConstants.SetUserNameAndPassword);
            // Exact comparison; a null confirmation fails against any non-empty password.
            if (requestParameter.Password != requestParameter.ConfirmPassword)
                throw new SOLRANEXBusinessException(UserModuleConstants.PasswordsDoNotMatch);
            // Checked before the profile is written, so a taken name writes nothing.
            if (WebSecurity.UserExists(requestParameter.UserName))
                throw new SOLRANEXBusinessException(UserModuleConstants.UserNameAlreadyExists);
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The profile goes first because WebSecurity.CreateAccount needs a user-profile row
            // with that name. NotificationMethod defaults to Default, a password change is forced,
            // and the creator falls back to profile?.UserId, staying null if that is null too.
            responseParameter.UserId = UserProfileDBHelper.SaveUserProfile(new UserProfile
            {
                UserName = requestParameter.UserName,
                FullName = requestParameter.FullName,
                Email = requestParameter.Email,
                Phone = requestParameter.Phone,
                BankId = requestParameter.BankId,
                TerminalNodeId = requestParameter.TerminalNodeId,
                MerchantBranchId = requestParameter.MerchantBranchId,
                MerchantRefId = requestParameter.MerchantRefId,
                NotificationMethod = requestParameter.NotificationMethod ?? (int)UserNotificationType.Default,
                ExpirationDate = requestParameter.ExpirationDate,
                UserType = requestParameter.UserRole,
                Status = (int)Status.Active,
                ForceChangePassword = true,
                CreatedByUserId = requestParameter.CreatedUserID ?? profile?.UserId
            });
            WebSecurity.CreateAccount(requestParameter.UserName, requestParameter.Password);

            // The role is compared with the enum name case-sensitively; Distinct turns [3, 3, 5]
            // into two access rows.
            if (requestParameter.UserRole == SystemUserType.Approver.ToString() && requestParameter.ApprovalModuleAccessList != null)
            {
                foreach (int operation in requestParameter.ApprovalModuleAccessList.Distinct())
                    ApprovalModuleAccessDBHelper.SaveApprovalModuleAccess(new ApprovalModuleAccess { PipelineOperation = operation, UserId = responseParameter.UserId });
            }
            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
