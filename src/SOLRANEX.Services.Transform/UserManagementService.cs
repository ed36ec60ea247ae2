/*
 * Exposes user login, OTP validation, and saving, searching, registering and updating users. Each
 * method forwards its request to one operation class through ExecuteOperation.
 */
using Common.Message.UserMessages;
using SOLRANEX.Services.Interfaces.Transform;
using SOLRANEX.UserManagement;

namespace SOLRANEX.Services.Transform
{
    public class UserManagementService : SOLRANEXTransformServiceBase, IUserManagement
    {
        public UserLoginRes UserLogin(UserLoginReq request)
        {
            return ExecuteOperation<UserLogin, UserLoginReq, UserLoginRes>(request);
        }

        public ValidateOtpRes ValidateOtp(ValidateOtpReq request)
        {
            return ExecuteOperation<ValidateOtp, ValidateOtpReq, ValidateOtpRes>(request);
        }

        public SaveUserRes SaveUser(SaveUserReq request)
        {
            return ExecuteOperation<SaveUser, SaveUserReq, SaveUserRes>(request);
        }

        public SearchUserRes SearchUser(SearchUserReq request)
        {
            return ExecuteOperation<SearchUser, SearchUserReq, SearchUserRes>(request);
        }

        /// <summary>
        /// Runs RegisterUser, which checks the name, the password and its confirmation, and whether
        /// the name is free before it writes the profile and account.
        /// </summary>
        public RegisterUserRes RegisterUser(RegisterUserReq request)
        {
            return ExecuteOperation<RegisterUser, RegisterUserReq, RegisterUserRes>(request);
        }

        /// <summary>
        /// Runs UpdateUser, which fails with UserNotFound when no profile has the given id.
        /// </summary>
        public UpdateUserRes UpdateUser(UpdateUserReq request)
        {
            return ExecuteOperation<UpdateUser, UpdateUserReq, UpdateUserRes>(request);
        }
    }
}
