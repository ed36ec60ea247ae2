/*
 * Provides login, OTP check and sign-out by passing each to its own operation. Each call gets a
 * fresh operation object, so any session linking these steps is kept by the operations, not by
 * this class.
 */
using Common.Message.PrivoraBillMessages;
using SOLRANEX.PrivoraBillManagement;
using SOLRANEX.Services.Interfaces.PrivoraBill;

namespace SOLRANEX.Services.PrivoraBill
{
    public class UserService : PrivoraBillServiceBase, IUser
    {
        public UserLoginRes UserLogin(UserLoginReq request)
        {
            return ExecuteOperation<UserLogin, UserLoginReq, UserLoginRes>(request);
        }
        public ValidateOtpRes ValidateOtp(ValidateOtpReq request)
        {
            return ExecuteOperation<ValidateOtp, ValidateOtpReq, ValidateOtpRes>(request);
        }
        public SignOutRes SignOut(SignOutReq request)
        {
            return ExecuteOperation<SignOut, SignOutReq, SignOutRes>(request);
        }
    }
}
